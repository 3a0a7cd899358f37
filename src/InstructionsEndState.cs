/*
 * Ends the instruction phase. The priest speaks the end text and the last player puts the sword
 * back after half a second. The round then moves to CountdownState after six seconds or on Space.
 */
using System.Collections;
using UnityEngine;


public class InstructionsEndState : AbstractState {
    protected override void OnActivate() {
        FindObjectOfType<Priest>().Say(PriestMeta.Instance.InstructionsEndText);
    }

    protected override void OnDeactivate() {
    }

    protected override void OnActiveUpdate() {
        if(timeInState > 6 || Input.GetKeyDown(KeyCode.Space)) {
            fsm.GotoState<CountdownState>();
        }
    }

    protected override IEnumerator StateCoroutine() {
        yield return new WaitForSeconds(0.5f);
        // The last player in the list holds the sword here, because instructions run from index 0
        // to the end.
        FindObjectOfType<Temple>().Players.GetLast().PutSwordBack();
    }
}
