// One test for each job of the game, played through the scene as a player would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using XInputDotNetPure;
using Xunit;
using static Game;

public class JobTests
{
    [Fact]
    public void Sponsors_OpenTheGameAndSpaceMovesToTheTitle()
    {
        Load();
        Assert.True(IsShown("Sponsors"));
        Assert.False(IsShown("Title"));

        Press(KeyCode.Space);

        Assert.False(IsShown("Sponsors"));
        Assert.True(IsShown("Title"));
    }

    [Fact]
    public void Title_PlaysTheMusicAndSpaceOpensTheTutorial()
    {
        Load();
        Press(KeyCode.Space);
        var music = Find<Music>().transform.Find("music sound").GetComponent<AudioSource>();
        Assert.Equal("music_big", music.clip.name);
        Assert.True(music.isPlaying && music.loop && music.volume < 0.1f);

        Run(0.2f);
        Press(KeyCode.Space);

        Assert.False(IsShown("Title"));
        Assert.True(IsShown("Tutorial"));
        Assert.True(Find<TutorialState>().IsActive);
    }

    [Fact]
    public void Tutorial_ShowsEachFrameThenStartsTheGame()
    {
        Load();
        Press(KeyCode.Space);
        Run(0.2f);
        Press(KeyCode.Space);
        var frames = Find<TutorialView>().transform;
        Assert.Equal(10, Camera.main.transform.position.y, 2);

        foreach (var frame in new[] { "Frame 1", "Frame 2", "Frame 3" })
        {
            Assert.Equal(new[] { frame }, frames.Cast<Transform>().Where(x => x.gameObject.activeSelf).Select(x => x.name));
            Assert.Null(CurrentTemple);
            Press(KeyCode.Space);
        }

        Assert.False(IsShown("Tutorial"));
        Assert.True(Find<GameFSM>().IsActive);
        Assert.NotNull(CurrentTemple);
    }

    [Fact]
    public void NewGame_BuildsATempleWithThreePlayersAndOneInfidel()
    {
        StartGame();

        Assert.Equal(3, CurrentTemple.PlayerCount);
        Assert.Equal(new[] { 0, 1, 2 }, CurrentTemple.Players.Select(x => x.PlayerIndex));
        Assert.Single(CurrentTemple.Players, x => x.IsInfidel);
        Assert.True(Infidel.IsInfidel);
        Assert.All(CurrentTemple.Players, x => Assert.Equal("sit", Pose(x)));
    }

    [Fact]
    public void Intro_PansDownThePriestSpeaksThenTheRoundsStart()
    {
        StartGame();
        Assert.True(Find<IntroState>().IsActive);

        Run(7.9f);
        Assert.Equal(0, Camera.main.transform.position.y, 1);
        Assert.Null(PriestText);

        Run(6);
        Assert.Equal(PriestMeta.Instance.IntroText, PriestText.text);

        Run(0.2f);
        Assert.True(Find<RoundFSM>().IsActive);
        Assert.True(Find<AllBowRoundState>().IsActive);
    }

    [Fact]
    public void Rounds_ThreeRitualsTellTheInfidelNonsenseThenTheVoteStarts()
    {
        StartGame();
        var fonts = new HashSet<(bool, string)>();
        var hints = new List<string>();

        var reached = PlayUntil(() =>
        {
            if (Find<InstructionState>().IsActive && PriestText != null)
            {
                fonts.Add((CurrentTemple.Players.Single(x => Pose(x) == "listen with sword").IsInfidel, PriestText.font.name));
                hints.Add(Find<PlayerSpeechView>()?.GetComponentInChildren<UnityEngine.UI.Text>().text);
            }
            return Find<VotingFSM>().IsActive;
        }, KeyCode.Space, every: 2);

        Assert.True(reached);
        Assert.Equal(0, Find<RoundFSM>().RoundsLeft);
        Assert.Equal(new[] { (false, "normal"), (true, "scrambled") }, fonts.OrderBy(x => x.Item1));
        Assert.Contains(hints, x => x == "Something about the sun..." || x == "Hands up, I think?");
    }
}
