/*
 * Shows the sword being passed to the next player during the instruction phase. The priest's pass
 * line names the receiving player. Half a second in, the previous player passes the sword and this
 * one accepts it, and a confirm press opens that player's InstructionState.
 */
using System.Collections;
using UnityEngine;


public class InstructionPassStateData : AbstractStateData {
    /// <summary>
    /// Index of the player receiving the sword. InstructionState only sends values of 1 or more.
    /// </summary>
    public int PlayerIndex;
}


public class InstructionPassState : AbstractStateWithData<InstructionPassStateData> {
    [SerializeField] private AudioSource passTheSwordSound;



    protected override void OnActivate() {
        var priestText = PriestMeta.Instance.PassText;
        // Indices are zero-based but shown one-based, so index 1 appears as "2".
        priestText = priestText.Replace("[player-index]", (stateData.PlayerIndex + 1).ToString());
        FindObjectOfType<Priest>().SayWithContinueButton(priestText, passTheSwordSound);
    }

    protected override void OnDeactivate() {
        FindObjectOfType<Priest>().ShutUp();
    }

    protected override void OnActiveUpdate() {
        // Presses in the first tenth of a second are ignored.
        if(timeInState < 0.1f) {
            return;
        }

        if(GamePadHelper.GetButtonDown(GamePadHelper.Button.A) || Input.GetKeyDown(KeyCode.Space)) {
            Audio.Instance.PlaySound(BasicUISounds.ButtonSound);
            fsm.GotoState<InstructionState, InstructionStateData>(new InstructionStateData() { PlayerIndex = stateData.PlayerIndex });
        }
    }

    protected override IEnumerator StateCoroutine() {
        yield return new WaitForSeconds(0.5f);
        // The giver is PlayerIndex - 1, which is why player 0 never comes through this state.
        FindObjectOfType<Temple>().Players[stateData.PlayerIndex - 1].PassSword();
        FindObjectOfType<Temple>().Players[stateData.PlayerIndex].AcceptSword();
    }
}
