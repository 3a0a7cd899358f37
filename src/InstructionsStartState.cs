/*
 * Opens the instruction phase with the priest telling the first player to take the sword. Player 0
 * takes it after half a second, and a confirm press starts InstructionState for player 0.
 */
using System.Collections;
using UnityEngine;


public class InstructionsStartState : AbstractState {
    [SerializeField] private AudioSource takeSwordSound;



    protected override void OnActivate() {
        FindObjectOfType<Priest>().SayWithContinueButton(PriestMeta.Instance.InstructionsStartText, takeSwordSound);
    }

    protected override void OnDeactivate() {

    }

    protected override void OnActiveUpdate() {
        // The confirm press is ignored for two seconds, longer than the tenth of a second used by
        // the other instruction states.
        if(timeInState < 2) {
            return;
        }

        if(GamePadHelper.GetButtonDown(GamePadHelper.Button.A) || Input.GetKeyDown(KeyCode.Space)) {
            Audio.Instance.PlaySound(BasicUISounds.ButtonSound);
            fsm.GotoState<InstructionState, InstructionStateData>(new InstructionStateData() { PlayerIndex = 0 });
        }
    }

    protected override IEnumerator StateCoroutine() {
        yield return new WaitForSeconds(0.5f);
        FindObjectOfType<Temple>().Players[0].TakeSword();
    }
}
