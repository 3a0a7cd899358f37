/*
 * Lets the sword holder, at index PlayerIndex, cast one vote for another player. After 0.5 s the
 * holder listens with the sword and the vote buttons appear. Each other player is picked by that
 * player's own button or arrow key; the mouse picks the first or second of the others. Vote adds
 * to VotingFSM's tally. Next comes VotePassState for the following player, or VotingEndState after
 * the last one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VoteStateData : AbstractStateData
{
    public int PlayerIndex;
}

public class VoteState : AbstractStateWithData<VoteStateData>
{
    class PlayerVoteInput
    {
        public GamePadHelper.Button GamePadButton;
        public KeyCode KeyCode;

        public PlayerVoteInput(GamePadHelper.Button button, KeyCode keyCode)
        {
            GamePadButton = button;
            KeyCode = keyCode;
        }
    }
    /// <summary>
    /// Indexed by a player's PlayerIndex, so that index must be 0 to 3. Index 1 is Y or Up, and
    /// index 2 is B or Right.
    /// </summary>
    readonly List<PlayerVoteInput> playerVoteInputs = new List<PlayerVoteInput>()
    {
        new PlayerVoteInput(GamePadHelper.Button.X, KeyCode.LeftArrow),
        new PlayerVoteInput(GamePadHelper.Button.Y, KeyCode.UpArrow),
        new PlayerVoteInput(GamePadHelper.Button.B, KeyCode.RightArrow),
        new PlayerVoteInput(GamePadHelper.Button.A, KeyCode.DownArrow),
    };


    protected override void OnActivate()
    {
        FindObjectOfType<Priest>().Say(PriestMeta.Instance.VoteText);
    }

    protected override void OnDeactivate()
    {
        FindObjectOfType<Temple>().HideAllVoteButtons();
    }

    protected override void OnActiveUpdate()
    {
        // Waits 0.5 s, matching the coroutine delay before the buttons show.
        if (timeInState < 0.5f)
        {
            return;
        }

        // Copied, so removing the holder leaves Temple's own list untouched.
        var players = new List<Player>(FindObjectOfType<Temple>().Players);
        players.RemoveAt(stateData.PlayerIndex);

        // Only the first matching press in list order counts, so one frame casts at most one vote.
        for (int i = 0; i < players.Count; i++)
        {
            // The button picks the player it belongs to. With holder 1, B or Right votes for
            // player index 2, logged as "Player 3".
            int playerIndex = players[i].PlayerIndex;
            var input = playerVoteInputs[playerIndex];
            if (GamePadHelper.GetButtonDown(input.GamePadButton) || Input.GetKeyDown(input.KeyCode))
            {
                Vote(playerIndex);
                return;
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            Vote(players[0].PlayerIndex);
            return;
        }
        if (Input.GetMouseButtonDown(1))
        {
            Vote(players[1].PlayerIndex);
            return;
        }
    }

    void Vote(int playerIndex)
    {
        Audio.Instance.PlaySound(BasicUISounds.ButtonSound);

        (fsm as VotingFSM).PlayerVotes[playerIndex]++;

        Debug.Log("Player " + (playerIndex + 1) + " now has " + (fsm as VotingFSM).PlayerVotes[playerIndex] + " votes!");

        // With PlayerCount 4, votes from holders 0, 1 and 2 lead to VotePassState for 1, 2 and 3.
        // The vote from holder 3 leads to VotingEndState.
        int nextPlayer = stateData.PlayerIndex + 1;
        var temple = FindObjectOfType<Temple>();
        if (nextPlayer >= temple.PlayerCount)
        {
            fsm.GotoState<VotingEndState>();
        }
        else
        {
            fsm.GotoState<VotePassState, VotePassStateData>(new VotePassStateData() { PlayerIndex = nextPlayer });
        }
    }

    protected override IEnumerator StateCoroutine()
    {
        yield return new WaitForSeconds(0.5f);

        FindObjectOfType<Temple>().Players[stateData.PlayerIndex].ListenWithSword();
        FindObjectOfType<Temple>().ShowVoteButtons(stateData.PlayerIndex);
    }
}
