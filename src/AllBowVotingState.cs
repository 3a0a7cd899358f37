/*
 * Shows the priest's bow line while all players bow, then moves on to VotingStartState. The
 * coroutine waits 0.5 s, triggers the Temple bow, and changes state 2.5 s later, 3 s after entry.
 * Space skips ahead after 0.1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AllBowVotingState : AbstractState
{
    [SerializeField]
    private AudioSource bowSound;


    protected override void OnActivate()
    {
        FindObjectOfType<Priest>().Say(PriestMeta.Instance.AllBowText, bowSound);
    }

    protected override void OnDeactivate()
    {
    }

    protected override void OnActiveUpdate()
    {
        // The 0.1 s guard keeps a Space press from the frame of entry from skipping the state at
        // once.
        if (timeInState > 0.1f && Input.GetKeyDown(KeyCode.Space))
        {
            fsm.GotoState<VotingStartState>();
        }
    }

    protected override IEnumerator StateCoroutine()
    {
        yield return new WaitForSeconds(0.5f);

        FindObjectOfType<Temple>().AllBow();

        yield return new WaitForSeconds(2.5f);

        fsm.GotoState<VotingStartState>();
    }
}
