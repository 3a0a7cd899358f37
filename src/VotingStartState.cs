/*
 * Has the priest tell the first player to take the sword, with a continue button. It switches
 * music to "wind". After 0.5 s player 0 takes the sword, and A or Space starts VoteState for
 * player 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VotingStartState : AbstractState
{
    [SerializeField]
    private AudioSource takeSwordSound;


    protected override void OnActivate()
    {
        FindObjectOfType<Priest>().SayWithContinueButton(PriestMeta.Instance.VotingStartText, takeSwordSound);

        Music.PlayMusic("wind", 0.0f);
    }

    protected override void OnDeactivate()
    {
    }

    protected override void OnActiveUpdate()
    {
        if (GamePadHelper.GetButtonDown(GamePadHelper.Button.A) || Input.GetKeyDown(KeyCode.Space))
        {
            Audio.Instance.PlaySound(BasicUISounds.ButtonSound);

            fsm.GotoState<VoteState, VoteStateData>(new VoteStateData()
            {
                PlayerIndex = 0
            });
        }
    }

    protected override IEnumerator StateCoroutine()
    {
        yield return new WaitForSeconds(0.5f);

        FindObjectOfType<Temple>().Players[0].TakeSword();
    }
}
