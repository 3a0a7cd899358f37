/*
 * Carries out the sacrifice. The player at the front of GameResultData.PlayersToTap dies as the
 * priest strikes, and the infidel flees if someone else was killed. The camera shakes and
 * controller one vibrates for two seconds, and seven seconds later the game exits.
 */
using System.Collections;
using XInputDotNetPure;
using UnityEngine;


public class SacrificeKillState : AbstractState {
    protected override void OnActivate() {

    }

    protected override void OnDeactivate() {

    }

    protected override void OnActiveUpdate() {

    }

    protected override IEnumerator StateCoroutine() {
        yield return new WaitForSeconds(0.5f);
        var playerToKill = GameResultData.PlayersToTap[0];
        playerToKill.Die();
        FindObjectOfType<Priest>().Strike();

        var infidel = FindObjectOfType<Temple>().Players[FindObjectOfType<GameFSM>().InfidelIndex];
        if(infidel != playerToKill) {
            infidel.Flee();
        }

        CameraShake.Instance.Shake(1f, false);

        var timePassed = 2f;
        while(timePassed >= 0) {
            timePassed -= Time.deltaTime;
            // Vibration grows as the time runs out. The factor is 0 at timePassed 2, 0.5 at 1, and
            // close to 1 near 0.
            var vibrationFactor = 1 - timePassed / 2f;
            GamePad.SetVibration(PlayerIndex.One, vibrationFactor, vibrationFactor);

            yield return new WaitForEndOfFrame();
        }
        // The vibration is set back to zero once the loop ends.
        GamePad.SetVibration(PlayerIndex.One, 0, 0);

        yield return new WaitForSeconds(7);
        (fsm as SacrificeFSM).Exit();
    }
}
