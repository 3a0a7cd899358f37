/*
 * Plays the game's opening with the camera following the bottom target and the small music track
 * playing. The priest speaks the intro after eight seconds, and six seconds later, or on Space,
 * the FSM enters RoundFSM.
 */
using System.Collections;
using UnityEngine;


public class IntroState : AbstractState {
    [SerializeField] private Transform bottomCameraTarget;



    protected override void OnActivate() {
        FindObjectOfType<CameraFollowEffect>().SetTarget(bottomCameraTarget);

        Music.PlayMusic("music_small", 0);
    }

    protected override void OnDeactivate() {
        FindObjectOfType<Priest>().ShutUp();
        // Places the camera at the bottom target on leaving, whether the intro ran out or was
        // skipped.
        FindObjectOfType<CameraFollowEffect>().SetPosition(bottomCameraTarget);
    }

    protected override void OnActiveUpdate() {
        if(timeInState > 0.1f && Input.GetKeyDown(KeyCode.Space)) {
            fsm.GotoState<RoundFSM>();
        }
    }

    protected override IEnumerator StateCoroutine() {
        yield return new WaitForSeconds(8);

        FindObjectOfType<Priest>().Say(PriestMeta.Instance.IntroText);
        yield return new WaitForSeconds(6);

        fsm.GotoState<RoundFSM>();
    }
}
