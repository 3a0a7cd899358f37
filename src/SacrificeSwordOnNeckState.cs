/*
 * The priest names the player at the front of GameResultData.PlayersToTap, shown one-based, and
 * that player bows to die after half a second. A confirm press made after half a second moves on
 * to SacrificeTapState.
 */
using System.Collections;
using UnityEngine;


public class SacrificeSwordOnNeckState : AbstractState {
    protected override void OnActivate() {
        var priestText = PriestMeta.Instance.SwordOnNeckText;
        priestText = priestText.Replace("[player-index]", (GameResultData.PlayersToTap[0].PlayerIndex + 1).ToString());
        FindObjectOfType<Priest>().SayWithContinueButton(priestText);
    }

    protected override void OnDeactivate() {
        FindObjectOfType<Priest>().ShutUp();
    }

    protected override void OnActiveUpdate() {
        // Presses within the first half second are ignored.
        if(timeInState < 0.5f) {
            return;
        }

        if(GamePadHelper.GetButtonDown(GamePadHelper.Button.A) || Input.GetKeyDown(KeyCode.Space)) {
            Audio.Instance.PlaySound(BasicUISounds.ButtonSound);
            fsm.GotoState<SacrificeTapState>();
        }
    }

    protected override IEnumerator StateCoroutine() {
        yield return new WaitForSeconds(0.5f);
        GameResultData.PlayersToTap[0].BowToDie();
    }
}
