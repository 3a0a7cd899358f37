/*
 * Starts each round. The priest calls everyone to bow, and a fresh Ritual is built from the next
 * ritual description and the temple's player count. After one second the players bow, and the
 * state moves on to InstructionsStartState after three seconds or on Space.
 */
using System.Collections;
using UnityEngine;


public class AllBowRoundState : AbstractState {
    [SerializeField] private AudioSource bowSound;



    protected override void OnActivate() {
        FindObjectOfType<Priest>().Say(PriestMeta.Instance.AllBowText, bowSound);

        // The new Ritual is stored on the RoundFSM because the later states of the round read it
        // back from there.
        var ritualMeta = (fsm as RoundFSM).GetNextRitualMeta();
        var playerCount = FindObjectOfType<Temple>().PlayerCount;
        (fsm as RoundFSM).Ritual = new Ritual(ritualMeta, playerCount);
    }

    protected override void OnDeactivate() {

    }

    protected override void OnActiveUpdate() {
        if(timeInState > 3 || Input.GetKeyDown(KeyCode.Space)) {
            fsm.GotoState<InstructionsStartState>();
        }
    }

    protected override IEnumerator StateCoroutine() {
        yield return new WaitForSeconds(1);
        FindObjectOfType<Temple>().AllBow();
    }
}
