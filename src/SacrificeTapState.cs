/*
 * After the priest aims, the front player is spared if more players remain queued. That player is
 * removed from the list with a denial sound, and the priest walks to the next one. The last one
 * left goes to SacrificeKillState.
 */
using System.Collections;
using UnityEngine;


public class SacrificeTapState : AbstractState {
    protected override void OnActivate() {

    }

    protected override void OnDeactivate() {

    }

    protected override void OnActiveUpdate() {

    }

    protected override IEnumerator StateCoroutine() {
        yield return new WaitForSeconds(0.5f);
        FindObjectOfType<Priest>().Aim();

        yield return new WaitForSeconds(2);

        // With players [A, B], A is removed and the priest walks to B. With [B] alone, B is
        // killed.
        if(GameResultData.PlayersToTap.Count > 1) {
            GameResultData.PlayersToTap.RemoveAt(0);
            FindObjectOfType<Priest>().DenyKill();
            fsm.GotoState<SacrificeWalkState>();
        }
        else {
            fsm.GotoState<SacrificeKillState>();
        }
    }
}
