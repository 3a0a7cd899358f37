/*
 * Ends a game by sending the camera to the top locator and playing the big music track. After six
 * seconds it destroys the temple with its players and returns to the title state, ignoring input
 * throughout.
 */
using System.Collections;
using UnityEngine;


public class ExitState : AbstractState {
    [SerializeField] private Transform cameraTopLocator;



    protected override void OnActivate() {
        FindObjectOfType<CameraFollowEffect>().SetTarget(cameraTopLocator);

        Music.PlayMusic("music_big", 0);
    }

    protected override void OnDeactivate() {

    }

    protected override void OnActiveUpdate() {

    }

    protected override IEnumerator StateCoroutine() {
        yield return new WaitForSeconds(6);

        Destroy(FindObjectOfType<Temple>().gameObject);

        fsm.GotoState<TitleState>();
    }
}
