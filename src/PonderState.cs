/*
 * Closes each round. Over wind music the priest's "Interesting" grows one dot every half second,
 * then the usual music returns. The round counter drops, leading either to the next round or,
 * after the last one, to voting.
 */
using System.Collections;
using UnityEngine;


public class PonderState : AbstractState {
    protected override void OnActivate() {
    }

    protected override void OnDeactivate() {
        FindObjectOfType<Priest>().ShutUp();
    }

    protected override void OnActiveUpdate() {
        if(timeInState > 0.1f && Input.GetKeyDown(KeyCode.Space)) {
            GotoNextState();
        }
    }

    protected override IEnumerator StateCoroutine() {
        Music.PlayMusic("wind", 0);

        FindObjectOfType<Priest>().Say("Interesting");
        var priestText = "Interesting";
        // The four passes show "Interesting", "Interesting.", "Interesting.." and
        // "Interesting...", two seconds in all.
        for(var i = 0; i < 4; i++) {
            FindObjectOfType<Priest>().SayInstant(priestText);
            priestText += ".";

            yield return new WaitForSeconds(0.5f);
        }

        yield return new WaitForSeconds(1.5f);

        Music.PlayMusic("music_small", 0);
        GotoNextState();
    }


    /// <summary>
    /// RoundsLeft starts at 3, so the third call reaches 0 and calls FinishRounds instead of
    /// starting another round.
    /// </summary>
    private void GotoNextState() {
        (fsm as RoundFSM).RoundsLeft--;
        if((fsm as RoundFSM).RoundsLeft <= 0) {
            (fsm as RoundFSM).FinishRounds();
        }
        else {
            fsm.GotoState<AllBowRoundState>();
        }
    }
}
