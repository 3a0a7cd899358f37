/*
 * Opens the sacrifice. The priest calls everyone to rise with the gong, and the players sit up
 * after half a second. The priest falls silent two seconds later, grabs the sword two seconds
 * after that, and after three more seconds starts walking in SacrificeWalkState.
 */
using System.Collections;
using UnityEngine;


public class SacrificeStartState : AbstractState {
    [SerializeField] private AudioSource allRiceSound;



    protected override void OnActivate() {
        FindObjectOfType<Priest>().Say(PriestMeta.Instance.AllRiseText, allRiceSound);

        FindObjectOfType<Gong>().RingBell();
    }

    protected override void OnDeactivate() {
        FindObjectOfType<Priest>().ShutUp();
    }

    protected override void OnActiveUpdate() {

    }

    protected override IEnumerator StateCoroutine() {
        yield return new WaitForSeconds(0.5f);
        FindObjectOfType<Temple>().AllRise();

        yield return new WaitForSeconds(2);
        FindObjectOfType<Priest>().ShutUp();

        yield return new WaitForSeconds(2);
        FindObjectOfType<Priest>().GrabSword();

        yield return new WaitForSeconds(3);
        fsm.GotoState<SacrificeWalkState>();
    }
}
