/*
 * Calls the players to rise with the gong, then counts down from three aloud. It then hands over
 * to one of the ritual's action states, picked at random by the current ritual description. Space
 * skips the countdown once the state is a tenth of a second old.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CountdownState : AbstractState {
    [SerializeField] private AudioSource allRiceSound;
    [SerializeField] private List<AudioSource> countdownSounds;



    protected override void OnActivate() {
        FindObjectOfType<Priest>().Say(PriestMeta.Instance.AllRiseText, allRiceSound);

        FindObjectOfType<Gong>().RingBell();
    }

    protected override void OnDeactivate() {
        FindObjectOfType<Priest>().ShutUp();
    }

    protected override void OnActiveUpdate() {
        if(timeInState > 0.1f && Input.GetKeyDown(KeyCode.Space)) {
            GotoRandomActionState();
        }
    }

    protected override IEnumerator StateCoroutine() {
        yield return new WaitForSeconds(0.5f);
        FindObjectOfType<Temple>().AllRise();

        yield return new WaitForSeconds(4);
        // i runs 3, 2, 1, so the priest says "3..", "2..", "1.." with countdownSounds[2], [1] and
        // [0]. The list therefore needs at least three clips.
        for(var i = 3; i > 0; i--) {
            FindObjectOfType<Priest>().Say(i + "..", countdownSounds[i - 1]);

            yield return new WaitForSeconds(1f);
        }

        GotoRandomActionState();
    }


    /// <summary>
    /// Reads the Ritual that AllBowRoundState stored and lets its description choose which state
    /// type follows.
    /// </summary>
    private void GotoRandomActionState() {
        var ritual = (fsm as RoundFSM).Ritual;
        var stateType = ritual.Meta.GetRandomActionStateType();
        fsm.GotoState(stateType);
    }
}
