/*
 * Asks the next player to take the sword, then starts that player's VoteState. PlayerIndex must be
 * at least 1: the coroutine makes the previous player pass the sword and this player accept it.
 * VoteState only enters with the previous holder plus one, so this holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VotePassStateData : AbstractStateData
{
    public int PlayerIndex;
}

public class VotePassState : AbstractStateWithData<VotePassStateData>
{
    [SerializeField]
    private AudioSource passTheSwordSound;


    protected override void OnActivate()
    {
        string passText = PriestMeta.Instance.PassText;
        // The placeholder becomes a 1-based number; PlayerIndex 1 shows "2".
        passText = passText.Replace("[player-index]", (stateData.PlayerIndex+1).ToString());
        FindObjectOfType<Priest>().SayWithContinueButton(passText, passTheSwordSound);
    }

    protected override void OnDeactivate()
    {
        FindObjectOfType<Priest>().ShutUp();
    }

    protected override void OnActiveUpdate()
    {
        // Waits 0.1 s, so a press from the frame of entry is not read here.
        if (timeInState < 0.1f)
        {
            return;
        }

        if (GamePadHelper.GetButtonDown(GamePadHelper.Button.A) || Input.GetKeyDown(KeyCode.Space))
        {
            Audio.Instance.PlaySound(BasicUISounds.ButtonSound);

            fsm.GotoState<VoteState, VoteStateData>(new VoteStateData() { PlayerIndex = stateData.PlayerIndex });
        }
    }

    protected override IEnumerator StateCoroutine()
    {
        yield return new WaitForSeconds(0.5f);

        FindObjectOfType<Temple>().Players[stateData.PlayerIndex - 1].PassSword();
        FindObjectOfType<Temple>().Players[stateData.PlayerIndex].AcceptSword();
    }
}
