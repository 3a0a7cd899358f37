/*
 * Holds the vote tally for one round. On entry it makes one zero count per Temple player and
 * starts at AllBowVotingState.
 */
using System.Collections.Generic;
using UnityEngine;

public class VotingFSM : AbstractFSM
{
    public List<int> PlayerVotes { get; private set; }


    public void GotoSacrifice()
    {
        // Uses the fsm field, not this machine, to leave for SacrificeFSM.
        fsm.GotoState<SacrificeFSM>();
    }

    protected override void OnActivate()
    {
        PlayerVotes = new List<int>();
        for (int i=0; i< FindObjectOfType<Temple>().PlayerCount; i++)
        {
            PlayerVotes.Add(0);
        }

        this.GotoState<AllBowVotingState>();
    }
}
