/*
 * Ends voting and picks the players to tap. After 0.5 s the last player puts the sword back. 4 s
 * later the coroutine collects all players tied for the most votes into
 * GameResultData.PlayersToTap, trims that list to a random cap, may add the runner-up, and enters
 * the sacrifice. This state reads no input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VotingEndState : AbstractState
{
    protected override void OnActivate()
    {
        FindObjectOfType<Priest>().Say(PriestMeta.Instance.VotingEndStateText);
    }

    protected override void OnDeactivate()
    {
        FindObjectOfType<Priest>().ShutUp();
    }

    protected override void OnActiveUpdate()
    {
    }

    protected override IEnumerator StateCoroutine()
    {
        yield return new WaitForSeconds(0.5f);

        ListHelper.GetLast(FindObjectOfType<Temple>().Players).PutSwordBack();

        yield return new WaitForSeconds(4.0f);

        var temple = FindObjectOfType<Temple>();
        List<Player> reversedPlayers = new List<Player>(temple.Players);
        var votingFSM = fsm as VotingFSM;
        // Sorts by votes, highest first: the result is the sign of b minus a. List.Sort is not
        // stable, so tied players come in no guaranteed order.
        reversedPlayers.Sort((a, b) =>
        {
            return Mathf.Clamp(votingFSM.PlayerVotes[b.PlayerIndex] - votingFSM.PlayerVotes[a.PlayerIndex], -1, 1);
        });
        int highestVotes = votingFSM.PlayerVotes[reversedPlayers[0].PlayerIndex];
        GameResultData.PlayersToTap = new List<Player>();
        foreach (Player player in reversedPlayers)
        {
            int votes = votingFSM.PlayerVotes[player.PlayerIndex];

            if (votes == highestVotes)
            {
                GameResultData.PlayersToTap.Add(player);
            }
        }
        // Tied players end up in reverse sorted order.
        GameResultData.PlayersToTap.Reverse();

        {
            var player = temple.Players[FindObjectOfType<GameFSM>().InfidelIndex];
            // Moves the player at InfidelIndex to the front if tied for most votes.
            if (GameResultData.PlayersToTap.Contains(player))
            {
                GameResultData.PlayersToTap.Remove(player);
                GameResultData.PlayersToTap.Insert(0, player);
            }
        }

        // Random.Range with ints excludes the top value, so each roll hits 0 with chance 1/3. The
        // cap is 2 with chance 2/3, 3 with chance 2/9 and 4 with chance 1/9.
        int tapCap = 2;
        if (Random.Range(0, 3) == 0)
        {
            tapCap = 3;
            if (Random.Range(0, 3) == 0)
            {
                tapCap = 4;
            }
        }
        Debug.Log("Tapping cap: " + tapCap);
        // Trimming removes from the front, so entries placed at index 0 go first. Four tied
        // players with cap 2 keep the last two.
        while (GameResultData.PlayersToTap.Count > tapCap)
        {
            GameResultData.PlayersToTap.RemoveAt(0);
        }

        // The cap is at least 2, so a count of 1 means a single leader. reversedPlayers[1] is then
        // the player with the next most votes; one time in five, that player is put in front.
        if (GameResultData.PlayersToTap.Count == 1 && Random.Range(0, 5) == 0)
        {
            GameResultData.PlayersToTap.Insert(0, reversedPlayers[1]);
            Debug.Log("ADDING RANDOM OTHER PLAYER FOR FUN!");
        }

        (fsm as VotingFSM).GotoSacrifice();
    }
}
