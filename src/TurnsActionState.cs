using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class TurnsActionState : AbstractState {
    [SerializeField] private List<AudioSource> playerSounds;


    protected override void OnActivate() {
    }


    protected override void OnDeactivate() {
        FindObjectOfType<Priest>().ShutUp();
    }


    protected override void OnActiveUpdate() {
        if(timeInState > 0.1f && Input.GetKeyDown(KeyCode.Space)) {
            fsm.GotoState<PonderState>();
        }
    }


    /// <summary>
    /// Players act in the ritual's shuffled order, each with the instruction at their turn position
    /// and their own voice clip; after the last turn the priest ponders.
    /// </summary>
    protected override IEnumerator StateCoroutine() {
        var ritual = (fsm as RoundFSM).Ritual;
        foreach(var playerIndex in ritual.PlayerActionOrder) {
            // IndexOf gives the turn position, matching how GetInstructionForPlayer pairs
            // instructions with players.
            var instruction = ritual.InstructionsPerActionTurn[ritual.PlayerActionOrder.IndexOf(playerIndex)];

            FindObjectOfType<Temple>().PlayerPerform(playerIndex);
            FindObjectOfType<Priest>().Say(instruction, playerSounds[playerIndex]);

            yield return new WaitForSeconds(1f);

            FindObjectOfType<Temple>().PlayerRise(playerIndex);
        }

        fsm.GotoState<PonderState>();
    }
}
