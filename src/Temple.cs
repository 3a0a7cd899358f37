/*
 * Owns the players of one game. InstantiatePlayers spawns them in a row between two locators and
 * marks the infidel. The other methods make all players, or one of them, bow, sit up, perform or
 * show vote buttons.
 */
using System.Collections.Generic;
using UnityEngine;


public class Temple : MonoBehaviour {
    [Header("Prefabs")]
    [SerializeField] private Player playerPrefab;

    [SerializeField][Header("PlayerPlacement")] private Transform playersStartLocator;
    [SerializeField] private Transform playersEndLocator;


    public int PlayerCount => players.Count;
    /// <summary>
    /// Returns the list itself, so states index it directly by player index.
    /// </summary>
    public List<Player> Players => players;


    private List<Player> players = new List<Player>();


    public void InstantiatePlayers(int playerCount, int infidelIndex) {
        var startPosition = playersStartLocator.position;
        var endPosition = playersEndLocator.position;

        for(var i = 0; i < playerCount; i++) {
            var player = Instantiate(playerPrefab);
            // Parenting keeps the players under the temple, so destroying the temple's GameObject
            // removes them too.
            player.transform.SetParent(transform, false);
            // Players are spread evenly from start to end. With three players, i = 0, 1 and 2
            // gives the fractions 0, 0.5 and 1.
            player.transform.position = Vector3.Lerp(startPosition, endPosition, i / ((float)playerCount - 1));
            player.PlayerIndex = i;
            player.IsInfidel = i == infidelIndex;
            player.Initialize();

            players.Add(player);
        }
    }

    public void AllPerform() {
        players.ForEach(x => x.Perform());
    }


    public void AllBow() {
        players.ForEach(x => x.BowDown());
    }


    public void AllRise() {
        players.ForEach(x => x.SitUp());
    }


    public void PlayerRise(int playerIndex) {
        players[playerIndex].SitUp();
    }


    public void PlayerPerform(int playerIndex) {
        players[playerIndex].Perform();
    }


    /// <summary>
    /// The excluded player is dropped from a copy, so indices in the copy shift. Excluding player 1
    /// of three leaves players 0 and 2, and only player 0 is passed true.
    /// </summary>
    public void ShowVoteButtons(int excludingPlayerIndex) {
        var playerClone = new List<Player>(players);
        playerClone.RemoveAt(excludingPlayerIndex);

        for(var i = 0; i < playerClone.Count; i++) {
            playerClone[i].ShowVoteButton(i == 0);
        }
    }

    public void HideAllVoteButtons() {
        players.ForEach(x => x.HideVoteButton());
    }
}
