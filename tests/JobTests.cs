// One test for each job of the game, played through the scene as a player would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using XInputDotNetPure;
using Xunit;
using static Game;

/// <summary>
/// Plays the built scene through Game's helpers, pressing keys, mouse buttons and the reported pad
/// and stepping frames. It checks each stage in the order the game reaches it: sponsors, title,
/// tutorial, intro, rounds, voting, verdict, sacrifice, exit and restart. Several tests jump ahead
/// with GotoState and set VotingFSM.PlayerVotes or GameResultData.PlayersToTap by hand, so a stage
/// can be checked without playing the ones before it.
/// </summary>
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
        var music = Sound(Find<Music>(), "music");
        Assert.Equal("music_big", music.clip.name);
        // The title music loops quietly, below a tenth of full volume.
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
        OpenTutorial();
        var frames = Find<TutorialView>().transform;
        // During the tutorial the camera sits at a height of 10, checked to two decimal places.
        Assert.Equal(10, Camera.main.transform.position.y, 2);

        foreach (var frame in new[] { "Frame 1", "Frame 2", "Frame 3" })
        {
            // Exactly one frame child is active at a time. Each Space moves to the next frame, and
            // the third Space ends the tutorial.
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

        // Times add up from the start of the game. At about 7.9 seconds the camera has panned down
        // to 0 but the priest is still silent. By about 13.9 seconds his intro text shows, and by
        // 14.1 the all-bow round has begun.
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

        // The left mouse button is pressed every 2 seconds, 120 frames. During each instruction,
        // the one player in the sword pose is recorded with the font of the priest's text.
        var reached = PlayUntil(() =>
        {
            if (Find<InstructionState>().IsActive && PriestText != null)
            {
                fonts.Add((CurrentTemple.Players.Single(x => Pose(x) == "listen with sword").IsInfidel, PriestText.font.name));
                hints.Add(Find<PlayerSpeechView>()?.GetComponentInChildren<UnityEngine.UI.Text>().text);
            }
            return Find<VotingFSM>().IsActive;
        }, KeyCode.Mouse0, every: 2);

        Assert.True(reached);
        Assert.Equal(0, Find<RoundFSM>().RoundsLeft);
        // The set keeps each pair once, so across all rounds the players who are not the infidel
        // saw only the normal font and the infidel only the scrambled one.
        Assert.Equal(new[] { (false, "normal"), (true, "scrambled") }, fonts.OrderBy(x => x.Item1));
        // The hint view may be absent, which adds null entries; only one of the two hints has to
        // appear.
        Assert.Contains(hints, x => x == "Something about the sun..." || x == "Hands up, I think?");
    }

    [Fact]
    public void Voting_EachPlayerPointsAtAnotherAndTheVotesAreCounted()
    {
        StartGame();
        Find<GameFSM>().GotoState<VotingFSM>();
        var voting = Find<VotingFSM>();

        // Space is pressed every half second until a vote opens. PlayerVotes counts the votes each
        // player index has received.
        Assert.True(PlayUntil(() => Find<VoteState>().IsActive, KeyCode.Space));
        Run(0.5f);
        Assert.Equal("listen with sword", Pose(CurrentTemple.Players[0]));
        Assert.True(CurrentTemple.Players[2].transform.Find("Vote Buttons").Find("B/RightArrow").gameObject.activeSelf);
        Press(KeyCode.RightArrow);
        // Player 0, shown in the sword pose, picks player 2 with the right arrow. Next, player 1
        // picks player 0 with the pad's X, and player 2 picks player 1 with the right mouse
        // button, leaving one vote each.
        Assert.Equal(new[] { 0, 0, 1 }, voting.PlayerVotes);

        Assert.True(PlayUntil(() => Find<VoteState>().IsActive, KeyCode.Space));
        Run(0.5f);
        PressPad(new GamePadButtons { X = ButtonState.Pressed });
        Assert.Equal(new[] { 1, 0, 1 }, voting.PlayerVotes);

        Assert.True(PlayUntil(() => Find<VoteState>().IsActive, KeyCode.Space));
        Run(0.5f);
        Press(KeyCode.Mouse1);
        Assert.Equal(new[] { 1, 1, 1 }, voting.PlayerVotes);
        Assert.True(Find<VotingEndState>().IsActive);
    }

    [Fact]
    public void Verdict_TheMostVotedIsTappedLast()
    {
        StartGame();
        var chosen = CurrentTemple.Players.First(x => !x.IsInfidel);
        Find<GameFSM>().GotoState<VotingFSM>();
        // The chosen player gets two votes to the infidel's one, so it must be tapped last; the
        // infidel, if tapped at all, comes first.
        Find<VotingFSM>().PlayerVotes[chosen.PlayerIndex] = 2;
        Find<VotingFSM>().PlayerVotes[Infidel.PlayerIndex] = 1;
        Find<VotingFSM>().GotoState<VotingEndState>();

        Run(4.6f);

        Assert.Equal(chosen, GameResultData.PlayersToTap.Last());
        Assert.True(GameResultData.PlayersToTap.Count == 1 || GameResultData.PlayersToTap[0] == Infidel);
        Assert.True(Find<SacrificeFSM>().IsActive);
    }

    [Fact]
    public void Sacrifice_ThePriestDeniesAllButTheLastAndKillsIt()
    {
        StartGame();
        var chosen = CurrentTemple.Players.First(x => !x.IsInfidel);
        GameResultData.PlayersToTap = new List<Player> { Infidel, chosen };
        var infidel = Infidel;
        Find<GameFSM>().GotoState<SacrificeFSM>();
        var priest = Find<Priest>();

        // For each player in turn, the priest walks to its target, the player bows after 0.6
        // seconds, and Space moves on.
        foreach (var player in new[] { infidel, chosen })
        {
            Assert.True(PlayUntil(() => Find<SacrificeSwordOnNeckState>().IsActive));
            Assert.Equal(player.PriestWalkTarget.position.x, priest.transform.position.x, 3);
            Run(0.6f);
            Assert.Equal("bow to die", Pose(player));
            Press(KeyCode.Space);
            Run(2.6f);
        }
        Run(0.5f);

        // After the last player, the denied sound plays, the priest strikes, the infidel flees and
        // the camera shakes. About 0.6 seconds later the chosen player lies dead and the pad
        // rumbles; two seconds after that, both the rumble and the shake have stopped.
        Assert.True(Sound(priest, "kill denied").isPlaying);
        Assert.Equal("strike", Pose(priest));
        Assert.Equal("flee", Pose(infidel));
        Assert.NotEqual(Vector3.zero, Camera.main.transform.localPosition);
        Run(0.6f);
        Assert.Equal("dead", Pose(chosen));
        Assert.True(GamePad.Vibration.left > 0.2f);
        Run(2);
        Assert.Equal((0f, 0f), GamePad.Vibration);
        Assert.Equal(Vector3.zero, Camera.main.transform.localPosition);
    }

    [Fact]
    public void Exit_RemovesTheTempleReturnsToTheTitleAndANewGameIsFresh()
    {
        StartGame();
        var temple = CurrentTemple;
        GameResultData.PlayersToTap = new List<Player> { Infidel };
        Find<GameFSM>().GotoState<SacrificeFSM>();
        Assert.True(PlayUntil(() => Find<SacrificeSwordOnNeckState>().IsActive));
        Run(0.6f);
        Press(KeyCode.Space);

        Assert.True(PlayUntil(() => Find<ExitState>().IsActive));
        Assert.Equal("music_big", Sound(Find<Music>(), "music").clip.name);
        Run(6);
        // The == operator of UnityEngine.Object treats a destroyed object as null. Assert.Null
        // would not, since the reference itself is still set.
        Assert.True(temple == null);
        Assert.True(IsShown("Title"));
        Assert.True(Camera.main.transform.position.y > 9);

        Run(0.2f);
        Press(KeyCode.Space);
        Press(KeyCode.Return);
        Assert.NotNull(CurrentTemple);
        Assert.Equal(3, CurrentTemple.PlayerCount);
        Assert.All(CurrentTemple.Players, x => Assert.Equal("sit", Pose(x)));
    }

    [Fact]
    public void Restart_EscapeReloadsTheScene()
    {
        StartGame();
        Run(1);

        Press(KeyCode.Escape);
        Engine.Step(FRAME);

        Assert.Null(CurrentTemple);
        Assert.True(IsShown("Sponsors"));
        // The reloaded scene has a GameFSM, but it is not running.
        Assert.False(Find<GameFSM>().IsActive);
    }

    [Fact]
    public void ControllerHint_FollowsThePadAndItsAOpensTheTutorial()
    {
        Load();
        Press(KeyCode.Space);
        var hint = Find<ControllerBasedEnabler>().transform;
        // Load reports the pad as disconnected, so the keyboard hint shows. Once PressPad connects
        // the pad and presses A, the pad hint replaces it and the tutorial opens.
        Assert.True(hint.Find("Keyboard Hint").gameObject.activeSelf);
        Assert.False(hint.Find("Pad Hint").gameObject.activeSelf);

        Run(0.2f);
        PressPad(new GamePadButtons { A = ButtonState.Pressed });

        Assert.True(hint.Find("Pad Hint").gameObject.activeSelf);
        Assert.False(hint.Find("Keyboard Hint").gameObject.activeSelf);
        Assert.True(IsShown("Tutorial"));
    }
}
