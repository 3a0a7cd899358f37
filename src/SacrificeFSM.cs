/*
 * Starts the sacrifice sequence at SacrificeStartState. Its Exit method hands the parent GameFSM
 * over to its exit state.
 */
using System.Collections.Generic;


public class SacrificeFSM : AbstractFSM {
    public List<int> PlayersToTap;
    public int PlayerToKill;



    public void Exit() {
        (fsm as GameFSM).Exit();
    }

    protected override void OnActivate() {
        base.OnActivate();
        GotoState<SacrificeStartState>();
    }
}
