/*
 * Shows the title screen and starts music. Escape quits. A or Space starts the tutorial.
 */
using UnityEngine;

public class TitleState : AbstractState
{
    [SerializeField]
    private UIView titleUI;


    protected override void OnActivate()
    {
        titleUI.Show();

        Music.PlayMusic("music_big", 1.0f);
    }

    protected override void OnDeactivate()
    {
        titleUI.Hide();
    }

    protected override void OnActiveUpdate()
    {
        if (timeInState > 0.05f && Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        // Input is ignored for the first 0.1 s. A press from the frame that entered this state
        // therefore does not go straight on to the tutorial, though Escape is still checked from
        // 0.05 s.
        if (timeInState < 0.1f)
        {
            return;
        }

        if (GamePadHelper.GetButtonDown(GamePadHelper.Button.A))
        {
            // Only logs; the transition below checks the button again on its own.
            Debug.Log("PRE");
        }
        if (GamePadHelper.GetButtonDown(GamePadHelper.Button.A) || Input.GetKeyDown(KeyCode.Space))
        {
            fsm.GotoState<TutorialState>();
        }
    }
}
