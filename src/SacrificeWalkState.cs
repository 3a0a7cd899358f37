/*
 * Walks the priest at a constant speed to the player at the front of GameResultData.PlayersToTap.
 * It then shows the priest holding the sword and, after one and a half seconds, moves on to
 * SacrificeSwordOnNeckState.
 */
using System.Collections;
using UnityEngine;


public class SacrificeWalkState : AbstractState {
    protected override void OnActivate() {
        FindObjectOfType<Temple>().AllRise();
        FindObjectOfType<Priest>().Walk();
    }

    protected override void OnDeactivate() {
        FindObjectOfType<Priest>().ShutUp();
    }

    protected override void OnActiveUpdate() {

    }

    protected override IEnumerator StateCoroutine() {
        const float SPEED = 1;

        var priest = FindObjectOfType<Priest>();
        var targetPlayer = GameResultData.PlayersToTap[0];

        var startPosition = priest.transform.position;
        var targetPosition = targetPlayer.PriestWalkTarget.position;
        // Only x and y change, because keeping the priest's own z stops the walk from changing its
        // depth.
        targetPosition.z = startPosition.z;

        // At one unit per second, a target four units away takes four seconds.
        var duration = Vector3.Distance(startPosition, targetPosition) / SPEED;

        var time = 0f;
        while(time < duration) {
            time += Time.deltaTime;
            var progress = Mathf.Clamp01(time / duration);
            priest.transform.position = Vector3.Lerp(startPosition, targetPosition, progress);

            yield return new WaitForEndOfFrame();
        }

        // This also places the priest when the duration is zero and the loop never runs.
        priest.transform.position = targetPosition;
        priest.StandWithSword();

        yield return new WaitForSeconds(1.5f);
        fsm.GotoState<SacrificeSwordOnNeckState>();
    }
}
