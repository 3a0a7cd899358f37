// The rules, branches and error paths that the jobs rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using XInputDotNetPure;
using Xunit;
using static Game;

/// <summary>
/// Most tests drive the game through the statically imported Game harness: they load or start the
/// game, advance simulated time with Run(seconds), feed key, mouse or pad input, then assert on
/// which state-machine states are active and on the text, poses, sounds and log output that result.
/// Verdict is the helper shared by the voting tests, while the RitualMeta and Ritual tests build
/// their objects directly and fix UnityEngine.Random with InitState so draws repeat.
/// </summary>
public class RuleTests
{
    [Fact]
    public void Sponsors_MoveOnByThemselvesAfterThreeSecondsAndEscapeQuits()
    {
        Load();
        // At 2.9 s the sponsors screen must still be up; the further 0.2 s brings the total to 3.1
        // s, just past the three-second switch.
        Run(2.9f);
        Assert.True(IsShown("Sponsors"));
        Run(0.2f);
        Assert.True(IsShown("Title"));

        // Loading again resets the scene, so Escape is pressed on the sponsors screen rather than
        // on the title.
        Load();
        Run(0.1f);
        Press(KeyCode.Escape);
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void Tutorial_ReturnSkipsTheFramesAndAMouseClickCountsAsA()
    {
        Load();
        Press(KeyCode.Space);
        Run(0.2f);
        // The left mouse click stands in for the pad's A button and opens the tutorial.
        Press(KeyCode.Mouse0);
        Assert.True(IsShown("Tutorial"));

        Press(KeyCode.Return);

        Assert.True(Find<GameFSM>().IsActive);
    }

    [Fact]
    public void Intro_SpaceSkipsItAndSnapsTheCameraDown()
    {
        StartGame();
        Run(0.2f);

        // Skipping must also do the intro's closing work: the round state starts, the camera sits
        // at y 0 and a ritual is chosen.
        Press(KeyCode.Space);

        Assert.True(Find<AllBowRoundState>().IsActive);
        Assert.Equal(0, Camera.main.transform.position.y);
        Assert.NotNull(Find<RoundFSM>().Ritual);
    }

    [Fact]
    public void StateMachine_LeavingAMachineLeavesItsStateAndEnteringStartsAfresh()
    {
        StartGame();
        var temple = CurrentTemple;
        Run(1);

        Find<RootFSM>().GotoState<TitleState>();
        Assert.False(Find<GameFSM>().IsActive);
        Assert.False(Find<IntroState>().IsActive);
        // Fifteen seconds give a left-behind intro time to hand over to the round machine;
        // RoundFSM staying inactive shows it no longer runs.
        Run(15);
        Assert.False(Find<RoundFSM>().IsActive);

        Find<RootFSM>().GotoState<GameFSM>();
        Assert.True(Find<IntroState>().IsActive);
        // Unity's overloaded == makes the destroyed temple compare equal to null, and re-entering
        // builds a new temple with exactly one infidel.
        Assert.True(temple == null);
        Assert.Single(Find<GameFSM>().GetComponentInChildren<Temple>().Players, x => x.IsInfidel);
    }

    [Fact]
    public void StateMachine_GivesTheStateItsDataBeforeEnteringIt()
    {
        StartGame();
        Run(0.2f);
        Press(KeyCode.Space);

        // PlayerIndex is zero-based, so index 2 is shown as player 3, with the player at index 1
        // giving the sword and index 2 accepting it.
        Find<RoundFSM>().GotoState<InstructionPassState, InstructionPassStateData>(new InstructionPassStateData { PlayerIndex = 2 });
        Run(1.2f);

        Assert.StartsWith("Pass to player 3,", PriestText.text);
        Assert.Equal("give sword", Pose(CurrentTemple.Players[1]));
        Assert.Equal("accept sword", Pose(CurrentTemple.Players[2]));
    }

    /// <summary>
    /// Ends a vote with these votes and gives what is printed and who is to be tapped.
    /// </summary>
    private static (string log, List<Player> tapped) Verdict(int seed, Func<Player, int> votes)
    {
        // The seed goes to StartGame so each call replays the same random draws.
        StartGame(seed);
        Find<GameFSM>().GotoState<VotingFSM>();
        // Votes are written straight into PlayerVotes by player index, bypassing the vote-taking
        // states.
        CurrentTemple.Players.ForEach(x => Find<VotingFSM>().PlayerVotes[x.PlayerIndex] = votes(x));
        var log = Log(() =>
        {
            Find<VotingFSM>().GotoState<VotingEndState>();
            // 4.6 s lets the end state finish before PlayersToTap is read.
            Run(4.6f);
        });
        return (log, GameResultData.PlayersToTap);
    }

    [Fact]
    public void Verdict_AnInfidelTiedForMostVotesIsTappedFirst()
    {
        // With the infidel at index 2, player (2+1)%3 = 0 also gets a vote, so both tie at 1 and
        // the infidel must come first.
        var (_, tapped) = Verdict(1, x => x.IsInfidel || x.PlayerIndex == (Infidel.PlayerIndex + 1) % 3 ? 1 : 0);

        Assert.Equal(new[] { Infidel, CurrentTemple.Players[(Infidel.PlayerIndex + 1) % 3] }, tapped);
    }

    [Fact]
    public void Verdict_TheCapDropsTheFrontOfATie()
    {
        var caps = new HashSet<int>();
        // Seeds are tried in turn until both cap values, 2 and 3, have been seen.
        for (var seed = 1; caps.Count < 2; seed++)
        {
            var (log, tapped) = Verdict(seed, x => 1);
            var cap = log.Contains("Tapping cap: 2") ? 2 : 3;
            caps.Add(cap);

            // All three players tie at one vote with the infidel at the front, so a cap of 3 keeps
            // everyone with the infidel first, while a cap of 2 drops the infidel.
            Assert.Equal(cap, tapped.Count);
            Assert.Equal(cap == 3, tapped.Contains(Infidel));
            Assert.Equal(cap == 3, tapped[0] == Infidel);
        }
    }

    [Fact]
    public void Sacrifice_WhenTheInfidelIsKilledNobodyFlees()
    {
        StartGame();
        GameResultData.PlayersToTap = new List<Player> { Infidel };
        Find<GameFSM>().GotoState<SacrificeFSM>();
        // PlayUntil reports whether the condition was reached, so a stalled sacrifice fails here.
        Assert.True(PlayUntil(() => Find<SacrificeSwordOnNeckState>().IsActive));
        Run(0.6f);
        Press(KeyCode.Space);

        Run(4);

        Assert.Equal("dead", Pose(Infidel));
        Assert.All(CurrentTemple.Players.Where(x => !x.IsInfidel), x => Assert.Equal("sit", Pose(x)));
        Assert.False(Sound(Find<Priest>(), "kill denied").isPlaying);
    }

    [Fact]
    public void Restart_BothPadTriggersReloadTheScene()
    {
        StartGame();
        // A half-pressed right trigger must not reload; only with both triggers pressed far does
        // the scene restart.
        PressPad(default, new GamePadTriggers { Left = 0.9f, Right = 0.5f });
        Assert.NotNull(CurrentTemple);

        PressPad(default, new GamePadTriggers { Left = 0.9f, Right = 1 });

        Assert.Null(CurrentTemple);
        Assert.True(IsShown("Sponsors"));
    }

    [Fact]
    public void RitualMeta_GivesTheForcedInstructionFirstAndOneKeywordForAll()
    {
        var meta = new RitualMeta
        {
            ForcedFirstInstructions = { "Raise [limb]." },
            Instructions = { "Wave [limb].", "Hide [limb]." },
            Keywords = { new KeyWord { Key = "[limb]", Outputs = new List<string> { "hands", "feet" } } },
        };

        for (var seed = 0; seed < 10; seed++)
        {
            UnityEngine.Random.InitState(seed);
            var instructions = meta.GetRandomInstructionPerPlayer(3);
            // Whichever limb the forced first instruction drew, the other two instructions must
            // reuse that same keyword output.
            var limb = instructions[0] == "Raise hands." ? "hands" : "feet";

            Assert.Equal("Raise " + limb + ".", instructions[0]);
            Assert.Equal(3, instructions.Count);
            Assert.All(instructions.Skip(1), x => Assert.Contains(x, new[] { "Wave " + limb + ".", "Hide " + limb + "." }));
        }
    }

    [Fact]
    public void RitualMeta_TheActionStateFollowsTheFlags()
    {
        var meta = new RitualMeta { Name = "Nothing", GroupAction = true };
        Assert.Equal(typeof(GroupActionState), meta.GetRandomActionStateType());

        meta.GroupAction = false;
        Type type = null;
        // With neither flag set the result is null and the ritual's name is logged.
        var log = Log(() => type = meta.GetRandomActionStateType());
        Assert.Null(type);
        Assert.Contains("No action selected for 'Nothing'", log);

        meta.GroupAction = meta.TurnsAction = true;
        // Twenty draws with both flags set should hit both types; ordering by name puts
        // GroupActionState first.
        var types = Enumerable.Range(0, 20).Select(x => meta.GetRandomActionStateType()).Distinct();
        Assert.Equal(new[] { typeof(GroupActionState), typeof(TurnsActionState) }, types.OrderBy(x => x.Name));
    }

    [Fact]
    public void Rounds_EachRitualIsDrawnFirstAsOftenAsTheOther()
    {
        Load();
        var rounds = Find<RoundFSM>();

        // Each iteration draws twice and keeps only the first name, so over 1000 pairs Sun
        // Greeting should lead about 500 times, within ±50.
        var firstNames = Enumerable.Range(0, 1000).Select(x =>
        {
            var name = rounds.GetNextRitualMeta().Name;
            rounds.GetNextRitualMeta();
            return name;
        }).ToList();

        Assert.InRange(firstNames.Count(x => x == "Sun Greeting"), 450, 550);
    }

    [Fact]
    public void Ritual_EachPlayerIsToldTheInstructionOfTheirTurn()
    {
        var meta = new RitualMeta { Instructions = { "Hum." } };
        UnityEngine.Random.InitState(4);

        var ritual = new Ritual(meta, 4);
        ritual.InstructionsPerActionTurn[0] = "first";
        ritual.InstructionsPerActionTurn[3] = "last";

        // PlayerActionOrder must be a permutation of the four players, and the player acting on
        // turn 0 or 3 gets that turn's instruction.
        Assert.Equal(new[] { 0, 1, 2, 3 }, ritual.PlayerActionOrder.OrderBy(x => x));
        Assert.Equal("first", ritual.GetInstructionForPlayer(ritual.PlayerActionOrder[0]));
        Assert.Equal("last", ritual.GetInstructionForPlayer(ritual.PlayerActionOrder[3]));
    }
}
