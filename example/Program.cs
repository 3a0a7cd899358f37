// The start: does the engine's part. Builds the scene through the SceneManager, runs 60 frames a
// second until the game quits or standard input ends, presses what each typed line names in the next
// frame, and prints the Debug.Log lines and what is on screen whenever that changes.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using XInputDotNetPure;
using Object = UnityEngine.Object;

public static class Program
{
    private const float FRAME = 1f / 60;
    private const string KEYS = "Space, Return, Escape, LeftArrow, UpArrow, RightArrow, DownArrow, Mouse0, Mouse1, pad A, pad B, pad X, pad Y or pad triggers";

    private static readonly FieldInfo playerSpeechView = typeof(Player).GetField("speechView", BindingFlags.Instance | BindingFlags.NonPublic);

    private static bool padConnected;

    public static void Main()
    {
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string typed;
            while ((typed = Console.ReadLine()) != null)
            {
                lines.Add(typed.Trim());
            }
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        Console.WriteLine("Type a key and Enter: " + KEYS + ".");
        SceneManager.Builder = index => Scene.Build();
        SceneManager.LoadScene(0);
        var clock = Stopwatch.StartNew();
        string shown = null;
        var shownAt = float.MinValue;
        string line = null;
        for (var frame = 1; !Application.isQuitting && !lines.IsCompleted; frame++)
        {
            if (line != null || lines.TryTake(out line))
            {
                line = Press(line);
            }
            Engine.Step(FRAME);
            if (padConnected)
            {
                GamePad.Report(PlayerIndex.One, new GamePadState { IsConnected = true });
            }

            var screen = DescribeScreen();
            if (screen != shown && Time.time - shownAt >= 0.5f)
            {
                Console.WriteLine($"[{Time.time,6:0.0}s] {screen}");
                shown = screen;
                shownAt = Time.time;
            }
            var ahead = frame * FRAME * 1000 - clock.ElapsedMilliseconds;
            if (ahead > 0)
            {
                Thread.Sleep((int)ahead);
            }
        }
    }

    /// <summary>
    /// Presses what the line names. A pad's first line connects it and gives the line back, to be
    /// pressed in the next frame.
    /// </summary>
    private static string Press(string line)
    {
        var buttons = new GamePadButtons();
        var triggers = new GamePadTriggers();
        switch (line)
        {
            case "pad A": buttons.A = ButtonState.Pressed; break;
            case "pad B": buttons.B = ButtonState.Pressed; break;
            case "pad X": buttons.X = ButtonState.Pressed; break;
            case "pad Y": buttons.Y = ButtonState.Pressed; break;
            case "pad triggers": triggers.Left = triggers.Right = 1; break;
            default:
                if (Enum.GetNames(typeof(KeyCode)).Contains(line) && line != "None")
                {
                    Input.Press(Enum.Parse<KeyCode>(line));
                }
                else
                {
                    Console.WriteLine($"'{line}' is no key here; type {KEYS}.");
                }
                return null;
        }
        if (!padConnected)
        {
            padConnected = true;
            GamePad.Report(PlayerIndex.One, new GamePadState { IsConnected = true });
            return line;
        }
        GamePad.Report(PlayerIndex.One, new GamePadState { IsConnected = true, Buttons = buttons, Triggers = triggers });
        return null;
    }

    /// <summary>
    /// One line: the views shown, the priest, each player, the sword, the camera's height and the music.
    /// </summary>
    private static string DescribeScreen()
    {
        var parts = new List<string>();
        foreach (Transform view in Object.FindObjectOfType<Canvas>().transform)
        {
            if (view.gameObject.activeInHierarchy && !view.GetComponent<SpeechView>())
            {
                var shown = ActiveLeaves(view).ToList();
                parts.Add(view.name + (shown.Count > 0 ? " (" + string.Join(", ", shown) + ")" : ""));
            }
        }

        var temple = Object.FindObjectOfType<Temple>();
        if (temple)
        {
            var priest = Object.FindObjectOfType<Priest>();
            parts.Add("priest: " + string.Join(" ", ActiveLeaves(priest.transform.Find("Poses"))) + Speech(Object.FindObjectOfType<PriestSpeechView>()));
            foreach (var player in temple.Players)
            {
                var buttons = ActiveLeaves(player.transform.Find("Vote Buttons")).ToList();
                parts.Add("P" + (player.PlayerIndex + 1) + ": " + string.Join(" ", ActiveLeaves(player.transform.Find("Poses")))
                    + Speech((SpeechView)playerSpeechView.GetValue(player)) + (buttons.Count > 0 ? " [" + string.Join(", ", buttons) + "]" : ""));
            }
            parts.Add(Sword.Instance && Sword.Instance.gameObject.activeInHierarchy ? "sword on the altar" : "no sword on the altar");
        }

        parts.Add("camera y " + Math.Round(Camera.main.transform.position.y));
        var music = Object.FindObjectOfType<Music>().transform.Find("music sound").GetComponent<AudioSource>();
        parts.Add("music: " + (music.isPlaying ? music.clip.name : "none"));
        return string.Join(" | ", parts);
    }

    private static string Speech(SpeechView view)
    {
        if (!view || !view.gameObject.activeInHierarchy)
        {
            return "";
        }
        var text = view.GetComponentInChildren<Text>();
        var button = view.transform.Find("Continue Button");
        return " \"" + text.text.Replace("\n", " ") + "\"" + (text.font && text.font.name == "scrambled" ? " (scrambled font)" : "")
            + (button && button.gameObject.activeSelf ? " [continue]" : "");
    }

    private static IEnumerable<string> ActiveLeaves(Transform parent)
    {
        foreach (Transform child in parent)
        {
            if (child.gameObject.activeSelf && !child.GetComponent<AudioSource>())
            {
                var leaves = ActiveLeaves(child).ToList();
                foreach (var name in leaves.Count > 0 ? leaves : new List<string> { child.name })
                {
                    yield return name;
                }
            }
        }
    }
}
