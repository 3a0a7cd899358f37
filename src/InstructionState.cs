/*
 * Shows one player their secret instruction for the round and moves the sword along. The
 * instruction comes from the round's Ritual. For the infidel its characters are shuffled and shown
 * in the other font, and after a second the infidel may speak a random hint. Confirming passes to
 * the next player through InstructionPassState, or after the last player to InstructionsEndState.
 */
using System.Collections;
using UnityEngine;


public class InstructionStateData : AbstractStateData {
    public int PlayerIndex;
}


public class InstructionState : AbstractStateWithData<InstructionStateData> {
    [SerializeField] private AudioSource confirmSwordSound;



    protected override void OnActivate() {
        var ritual = (fsm as RoundFSM).Ritual;
        var instruction = ritual.GetInstructionForPlayer(stateData.PlayerIndex);

        var gameFSM = FindObjectOfType<GameFSM>();
        if(stateData.PlayerIndex == gameFSM.InfidelIndex) {
            // The infidel sees a scrambled form of the real instruction rather than a different
            // one.
            instruction = instruction.ShuffleCharacters();
        }

        // PostIntructionText is appended after the shuffle, so it stays readable. The last
        // argument switches the font for the infidel only.
        FindObjectOfType<Priest>().SayWithContinueButton(instruction + PriestMeta.Instance.PostIntructionText, null, stateData.PlayerIndex == gameFSM.InfidelIndex);
        Audio.Instance.PlaySound(confirmSwordSound);
    }

    protected override void OnDeactivate() {
        FindObjectOfType<Priest>().ShutUp();
        // The player is silenced too, since the infidel may still be speaking a hint.
        FindObjectOfType<Temple>().Players[stateData.PlayerIndex].ShutUp();
    }

    protected override void OnActiveUpdate() {
        if(timeInState < 0.1f) {
            return;
        }

        if(GamePadHelper.GetButtonDown(GamePadHelper.Button.A) || Input.GetKeyDown(KeyCode.Space)) {
            Audio.Instance.PlaySound(BasicUISounds.ButtonSound);

            var nextPlayerIndex = stateData.PlayerIndex + 1;
            var temple = FindObjectOfType<Temple>();

            // With three players, index 0 passes to 1 and 1 passes to 2. Index 2 reaches
            // PlayerCount and ends the instruction phase.
            if(nextPlayerIndex >= temple.PlayerCount) {
                fsm.GotoState<InstructionsEndState>();
                return;
            }

            fsm.GotoState<InstructionPassState, InstructionPassStateData>(new InstructionPassStateData() { PlayerIndex = nextPlayerIndex });
        }
    }

    protected override IEnumerator StateCoroutine() {
        var player = FindObjectOfType<Temple>().Players[stateData.PlayerIndex];

        player.ListenWithSword();

        // Regular players just hold the sword, and only the infidel goes on to the hint below.
        if(!player.IsInfidel) {
            yield break;
        }

        yield return new WaitForSeconds(1);
        // A ritual description without hints leaves the infidel silent.
        if((fsm as RoundFSM).Ritual.Meta.Hints.Count == 0) {
            yield break;
        }

        var hint = (fsm as RoundFSM).Ritual.Meta.Hints.GetRandom();
        player.Say(hint);
    }
}
