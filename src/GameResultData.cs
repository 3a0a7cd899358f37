/*
 * Holds the tap list that VotingEndState builds, shared through a static field.
 */
using System.Collections.Generic;

public static class GameResultData
{
    public static List<Player> PlayersToTap;
}
