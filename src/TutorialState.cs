/*
 * Runs the tutorial pages. On entry it shows TutorialView and moves the camera to the top target.
 * A or Space turns to the next page and enters GameFSM once pages run out. B or Return skips
 * straight to GameFSM. Every press plays the click sound.
 */
using UnityEngine;

public class TutorialState : AbstractState
{
    [SerializeField]
    private TutorialView tutorialView;
    [SerializeField]
    private Transform topCameraTarget;


    protected override void OnActivate()
    {
        tutorialView.Show();

        FindObjectOfType<CameraFollowEffect>().SetPosition(topCameraTarget);
    }

    protected override void OnDeactivate()
    {
        tutorialView.Hide();
    }

    protected override void OnActiveUpdate()
    {
        if (GamePadHelper.GetButtonDown(GamePadHelper.Button.A) || Input.GetKeyDown(KeyCode.Space))
        {
            Audio.Instance.PlaySound(BasicUISounds.ButtonSound);

            // GotoNextFrame returns false once it has stepped past the last page, and all pages
            // are then hidden.
            bool hasNextFrame = tutorialView.GotoNextFrame();
            if (!hasNextFrame)
            {
                fsm.GotoState<GameFSM>();
            }
        }
        if (GamePadHelper.GetButtonDown(GamePadHelper.Button.B) || Input.GetKeyDown(KeyCode.Return))
        {
            Audio.Instance.PlaySound(BasicUISounds.ButtonSound);

            fsm.GotoState<GameFSM>();
        }
    }
}
