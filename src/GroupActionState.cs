/*
 * Plays the ritual's all-together action. The priest speaks a random group line, the players all
 * perform after half a second and sit up four seconds later. Half a second after that the state
 * moves to PonderState, and Space jumps there early.
 */
using System.Collections;
using UnityEngine;


public class GroupActionState : AbstractState {
    [SerializeField] private AudioSource allTogether;



    protected override void OnActivate() {
        FindObjectOfType<Priest>().Say(PriestMeta.Instance.GroupActionTexts.GetRandom(), allTogether);
    }


    protected override void OnDeactivate() {
        FindObjectOfType<Priest>().ShutUp();
    }


    protected override void OnActiveUpdate() {
        if(timeInState > 0.1f && Input.GetKeyDown(KeyCode.Space)) {
            fsm.GotoState<PonderState>();
        }
    }


    protected override IEnumerator StateCoroutine() {
        yield return new WaitForSeconds(0.5f);
        FindObjectOfType<Temple>().AllPerform();

        yield return new WaitForSeconds(4);
        FindObjectOfType<Temple>().AllRise();

        yield return new WaitForSeconds(0.5f);
        fsm.GotoState<PonderState>();
    }
}
