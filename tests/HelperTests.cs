// The helpers' public calls.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the helper extension methods by their results: list picking and wrapping, character
/// shuffling, serializing PriestMeta through a string and a temp file, finding subclasses and
/// interface implementations by reflection, and key and touch queries on the stubbed Input. The
/// three offering types give the reflection test a small, known hierarchy.
/// </summary>
public interface IOffering
{
}

public interface IBurntOffering : IOffering
{
}

public class Incense : IOffering
{
}

public class HelperTests
{
    [Fact]
    public void ListHelper_AddsDistinctWrapsAndPicks()
    {
        var list = new List<string> { "a", "b", "c", "d" };
        Assert.False(list.AddDistinct("a"));
        Assert.True(list.AddDistinct("e"));
        Assert.Equal(5, list.Count);

        // GetNext wraps around both ends. From "e" at index 4, one step gives index 0, "a". From
        // "b" at index 1, minus three gives -2, which wraps to 3, "d". A value not in the list is
        // expected to give the first item.
        Assert.Equal("b", list.GetNext("a", 1));
        Assert.Equal("a", list.GetNext("e", 1));
        Assert.Equal("d", list.GetNext("b", -3));
        Assert.Equal("a", list.GetNext("missing", 1));

        Assert.Equal("e", list.GetLast());
        Assert.Null(new List<string>().GetLast());
        Assert.Null(new List<string>().GetRandom());
        Assert.Contains(list.GetRandom(), list);
        // Indices outside 0..4, here -1 and 5, are expected to be skipped, while a repeated index
        // gives its item again.
        Assert.Equal(new[] { "c", "a", "c" }, list.GetAtIndices(new List<int> { 2, -1, 0, 5, 2 }));
    }

    [Fact]
    public void StringHelper_ShuffleKeepsEveryCharacter()
    {
        // A fixed seed makes the shuffle repeatable, so the NotEqual check cannot fail by chance.
        Random.InitState(2);
        var shuffled = "All bow to the altar".ShuffleCharacters();

        Assert.NotEqual("All bow to the altar", shuffled);
        Assert.Equal("All bow to the altar".OrderBy(x => x), shuffled.OrderBy(x => x));
    }

    [Fact]
    public void SerializeHelper_RoundTripsThroughAStringAndAFile()
    {
        var meta = new PriestMeta { IntroText = "Kneel.", GroupActionTexts = { "Now!" } };
        var path = Path.GetTempFileName();

        var read = SerializeHelper.Deserialize<PriestMeta>(SerializeHelper.Serialize(meta));
        SerializeHelper.Serialize(path, meta);
        // Writing to the same path again is expected to replace the file, not add to it.
        SerializeHelper.Serialize(path, new PriestMeta { IntroText = "Rise." });
        var fromFile = SerializeHelper.DeserializeAtPath<PriestMeta>(path);
        File.Delete(path);

        Assert.Equal("Kneel.", read.IntroText);
        Assert.Equal(new[] { "Now!" }, read.GroupActionTexts);
        // AllBowText is never set here, so this checks that the value a new PriestMeta starts with
        // survives the round trip.
        Assert.Equal("All bow!", read.AllBowText);
        Assert.Equal("Rise.", fromFile.IntroText);
        Assert.Throws<FileNotFoundException>(() => SerializeHelper.DeserializeAtPath<PriestMeta>(path));
    }

    [Fact]
    public void ReflectionHelper_FindsSubclassesAndImplementations()
    {
        var states = typeof(AbstractState).GetAllSubclasses();
        Assert.Contains(typeof(AbstractFSM), states);
        Assert.Contains(typeof(GameFSM), states);
        Assert.Contains(typeof(VoteState), states);
        Assert.DoesNotContain(typeof(AbstractState), states);

        // IBurntOffering is only an interface, yet it counts as an implementation of IOffering;
        // IOffering itself does not.
        Assert.Equal(new[] { typeof(IBurntOffering), typeof(Incense) }, typeof(IOffering).GetAllImplementations().OrderBy(x => x.Name));
    }

    [Fact]
    public void InputHelper_QueriesKeysAndTouches()
    {
        Game.Load();
        var keys = new List<KeyCode> { KeyCode.Return, KeyCode.Space };
        Input.Press(KeyCode.Space);
        Assert.True(InputHelper.QueryAnyKeyState(keys, KeyState.Down));
        Assert.True(InputHelper.QueryAnyKeyState(keys, KeyState.Hold));
        Assert.False(InputHelper.QueryAnyKeyState(keys, KeyState.Up));
        Assert.False(InputHelper.QueryAnyKeyState(new List<KeyCode>(), KeyState.Down));
        Engine.Step(Game.FRAME);
        Assert.True(InputHelper.QueryAnyKeyState(keys, KeyState.Up));
        Assert.False(InputHelper.QueryAnyKeyState(keys, KeyState.Hold));

        // Only the two touches in the Began phase count as taps; the Moved one is a touch but not
        // a tap.
        Input.touches = new[] { new Touch { phase = TouchPhase.Began }, new Touch { phase = TouchPhase.Moved }, new Touch { phase = TouchPhase.Began } };
        Assert.Equal(3, InputHelper.GetTouches().Count);
        Assert.Equal(2, InputHelper.GetTaps().Count);
        // Input is static and shared by every test, so the touches are cleared for the next one.
        Input.touches = new Touch[0];
    }
}
