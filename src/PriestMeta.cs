/*
 * Holds the priest's lines and the ritual data read from XML text. PriestMeta is a singleton,
 * deserialized from a resource text asset on first access and cached afterwards. RitualMeta builds
 * one instruction sentence per player: it picks one random output for each keyword and substitutes
 * it into templates drawn at random. It also picks which action state type a ritual uses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class PriestMeta
{
  private static PriestMeta instance;

  public string IntroText = "Welcome, one of you is infidel..";
  public string AllBowText = "All bow!";
  public string InstructionsStartText = "Player 1, rise and hit [A] when ready!";
  public string PostIntructionText = "\n\nHit [A] when understood!";
  public string PassText = "Pass to player [player-index], bow. Player [player-index], press [A] when ready!";
  public string InstructionsEndText = "Put sword back on the altar and BOW!";
  public string AllRiseText = "All rise!";

  public List<string> GroupActionTexts = new List<string>();
  public List<string> TurnsActionTargetTexts = new List<string>();
  public List<string> TurnsActionReactionTexts = new List<string>();
  
  public string VotingStartText = "Player 1, rise and hit [A] when ready!";
  public string VoteText = "Point me the infidel!";
  public string VotingEndStateText = "Put sword back on the altar and BOW!";

  public string SwordOnNeckText = "Player [player-index], bow and place the *controller* on your neck!\n\nHit [A] when ready!";

public static PriestMeta Instance
{
  get
  {
    // The asset is loaded from "PriestMeta/PriestMeta" under a Resources folder, only on the first
    // access.
    if (instance == null)
    {
      instance = SerializeHelper.Deserialize<PriestMeta>(Resources.Load<TextAsset>("PriestMeta/PriestMeta").text);
    }

    return instance;
  }
}
}

/// <summary>
/// Template text equal to Key is replaced with one randomly chosen entry from Outputs.
/// </summary>
[System.Serializable]
public class KeyWord
{
  public string Key;
  public List<string> Outputs;
}

public class RitualMeta
{
  public string Name;
  public bool GroupAction;
  public bool TurnsAction;

  public List<string> ForcedFirstInstructions = new List<string>();
  public List<string> Instructions = new List<string>();
  public List<KeyWord> Keywords = new List<KeyWord>();

  public List<string> Hints = new List<string>();

  /// <summary>
  /// Every sentence of one call shares the same keyword choices. A forced sentence, when present,
  /// takes slot 0, and the rest are drawn from Instructions with repetition; e.g. playerCount 3
  /// with a forced list gives the forced sentence plus 2 random ones.
  /// </summary>
  public List<string> GetRandomInstructionPerPlayer(int playerCount)
    {
        List<string> result = new List<string>();

        Dictionary<string, string> sentenceKeywords = new Dictionary<string, string>();

        foreach (KeyWord keyword in Keywords)
        {
            // Dictionary.Add throws on a repeated Key; an empty Outputs list yields null, and
            // replacing with null removes that key from the text.
            sentenceKeywords.Add(keyword.Key, keyword.Outputs.GetRandom<string>());
        }

        if (ForcedFirstInstructions.Count > 0)
        {
            string sentence = ForcedFirstInstructions.GetRandom<string>();
            sentence = ReplaceKeywords(sentence, sentenceKeywords);
            result.Add(sentence);
        }

        while (result.Count < playerCount)
        {
            string sentence = Instructions.GetRandom<string>();
            sentence = ReplaceKeywords(sentence, sentenceKeywords);
            result.Add(sentence);
        }

        return result;
    }

    /// <summary>
    /// Returns the only allowed type when one flag is set, a random one of the two when both are
    /// set, and null with a logged error when neither is set.
    /// </summary>
    public Type GetRandomActionStateType()
    {
      List<Type> possibleStates = new List<Type>();

      if (GroupAction)
      {
        possibleStates.Add(typeof(GroupActionState));
      }

      if (TurnsAction)
      {
        possibleStates.Add(typeof(TurnsActionState));
      }

      if (possibleStates.Count == 0)
      {
        Debug.LogError("No action selected for '" + Name + "'. Select at least one!");
        return null;
      }

      return possibleStates.GetRandom<Type>();
    }

    private string ReplaceKeywords(string text, Dictionary<string, string> keywords)
    {
        // Replacements are applied one after another, so a substituted value that contains a key
        // not yet processed is replaced as well.
        foreach (KeyValuePair<string, string> keyword in keywords)
        {
            text = text.Replace(keyword.Key, keyword.Value);
        }

        return text;
    }
}
