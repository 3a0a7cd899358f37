/*
 * Sets up each game. On activation it discards any previous temple, picks one of three players at
 * random as the infidel, builds a new temple with its players and then runs the base activation.
 * Exit sends the parent FSM to ExitState.
 */
using System;
using UnityEngine;


public class GameFSM : AbstractFSM {
    private const int PLAYER_COUNT = 3;


    [SerializeField] private Temple templePrefab;

    private Temple temple;


    public int InfidelIndex { get; private set; }


    public void Exit() {
        fsm.GotoState<ExitState>();
    }

    protected override void OnActivate() {
        if(temple != null) {
            Destroy(temple.gameObject);
        }

        // Random.Range with int arguments excludes the upper bound, so the index is 0, 1 or 2.
        InfidelIndex = UnityEngine.Random.Range(0, PLAYER_COUNT);
        Debug.Log("Infedel is player " + (InfidelIndex + 1));

        temple = Instantiate(templePrefab);
        temple.transform.SetParent(transform);
        temple.InstantiatePlayers(PLAYER_COUNT, InfidelIndex);

        // This runs after the setup, so anything the base activation triggers already sees the new
        // temple and InfidelIndex.
        base.OnActivate();
    }
}
