// Drives the scene that example/ builds, as the engine would, with a fixed time step and a seeded
// Random, and reads what is on screen.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using XInputDotNetPure;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    public const float FRAME = 1f / 60;

    public static void Load(int seed = 1)
    {
        UnityEngine.Random.InitState(seed);
        GamePad.Report(PlayerIndex.One, new GamePadState());
        SceneManager.Builder = index => Scene.Build();
        SceneManager.LoadScene(0);
        Engine.Step(FRAME);
    }

    /// <summary>
    /// Loads the scene and opens the tutorial: Space on the sponsors, then on the title.
    /// </summary>
    public static void OpenTutorial(int seed = 1)
    {
        Load(seed);
        Press(KeyCode.Space);
        Run(0.2f);
        Press(KeyCode.Space);
    }

    /// <summary>
    /// Opens the tutorial and skips it, which starts a game.
    /// </summary>
    public static void StartGame(int seed = 1)
    {
        OpenTutorial(seed);
        Press(KeyCode.Return);
    }

    /// <summary>
    /// What is printed while the action runs.
    /// </summary>
    public static string Log(Action action)
    {
        var output = Console.Out;
        var log = new System.IO.StringWriter();
        Console.SetOut(log);
        action();
        Console.SetOut(output);
        return log.ToString();
    }

    public static void Run(float seconds)
    {
        for (var time = 0f; time < seconds; time += FRAME)
        {
            Engine.Step(FRAME);
        }
    }

    /// <summary>
    /// Steps until done, pressing the key every so many seconds; false when it takes past the limit.
    /// </summary>
    public static bool PlayUntil(Func<bool> done, KeyCode key = KeyCode.None, float every = 0.5f, float limit = 300)
    {
        var everyFrames = (int)(every / FRAME);
        for (var frame = 1; frame * FRAME < limit; frame++)
        {
            if (done())
            {
                return true;
            }
            if (key != KeyCode.None && frame % everyFrames == 0)
            {
                Input.Press(key);
            }
            Engine.Step(FRAME);
        }
        return false;
    }

    public static void Press(KeyCode key)
    {
        Input.Press(key);
        Engine.Step(FRAME);
    }

    /// <summary>
    /// Connects the pad, holds its buttons and triggers for one frame, then lets go.
    /// </summary>
    public static void PressPad(GamePadButtons buttons, GamePadTriggers triggers = default)
    {
        GamePad.Report(PlayerIndex.One, new GamePadState { IsConnected = true });
        Engine.Step(FRAME);
        GamePad.Report(PlayerIndex.One, new GamePadState { IsConnected = true, Buttons = buttons, Triggers = triggers });
        Engine.Step(FRAME);
        GamePad.Report(PlayerIndex.One, new GamePadState { IsConnected = true });
        Engine.Step(FRAME);
    }

    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    public static bool IsShown(string view) => Find<Canvas>().transform.Find(view).gameObject.activeSelf;

    public static Temple CurrentTemple => Find<Temple>();

    public static AudioSource Sound(Component owner, string name) => owner.transform.Find(name + " sound").GetComponent<AudioSource>();

    public static Player Infidel => CurrentTemple.Players[Find<GameFSM>().InfidelIndex];

    /// <summary>
    /// The pose sprite shown, by name.
    /// </summary>
    public static string Pose(Component character)
    {
        return character.transform.Find("Poses").Cast<Transform>().Single(x => x.gameObject.activeSelf).name;
    }

    /// <summary>
    /// What the priest's speech view shows, or null while it is hidden.
    /// </summary>
    public static Text PriestText => Find<PriestSpeechView>()?.GetComponentInChildren<Text>();
}
