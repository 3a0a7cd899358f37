/*
 * Shows the sponsor screen and goes to TitleState after 3 s, or at once on A or Space. Escape
 * quits after 0.05 s. Only the A button plays the click sound, because that check is made
 * separately.
 */
using UnityEngine;

public class SponsorsState : AbstractState
{
    [SerializeField]
    private UIView sponsorsUI;


    protected override void OnActivate()
    {
        sponsorsUI.Show();
    }

    protected override void OnDeactivate()
    {
        sponsorsUI.Hide();
    }

    protected override void OnActiveUpdate()
    {
        if (timeInState > 0.05f && Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        // Any one of the three conditions leaves. The 3 s timeout needs no input.
        if (timeInState > 3.0f || GamePadHelper.GetButtonDown(GamePadHelper.Button.A) || Input.GetKeyDown(KeyCode.Space))
        {
            if (GamePadHelper.GetButtonDown(GamePadHelper.Button.A))
            {
                Audio.Instance.PlaySound(BasicUISounds.ButtonSound);
            }
            fsm.GotoState<TitleState>();
        }
    }
}
