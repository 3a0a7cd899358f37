/*
 * Holds one round's ritual, made of the instructions drawn for each action turn and a random order
 * in which the players act. GetInstructionForPlayer gives a player the instruction at their turn
 * position.
 */
using System.Collections.Generic;


public class Ritual {
    public List<string> InstructionsPerActionTurn { get; private set; }
    public List<int> PlayerActionOrder { get; private set; }
    public RitualMeta Meta { get; private set; }


    public Ritual(RitualMeta meta, int playerCount) {
        Meta = meta;
        InstructionsPerActionTurn = meta.GetRandomInstructionPerPlayer(playerCount);

        var idPool = new List<int>();
        for(var i = 0; i < playerCount; i++) {
            idPool.Add(i);
        }

        PlayerActionOrder = new List<int>();
        // Drawing and removing a random index until the pool is empty yields each player index
        // exactly once, in random order.
        while(idPool.Count > 0) {
            var index = idPool.GetRandomIndex();
            PlayerActionOrder.Add(idPool[index]);
            idPool.RemoveAt(index);
        }
    }


    public string GetInstructionForPlayer(int playerIndex) {
        // With the order [2, 0, 1], player 0 stands at position 1 and gets
        // InstructionsPerActionTurn[1].
        var instructionPoolIndex = PlayerActionOrder.IndexOf(playerIndex);
        return InstructionsPerActionTurn[instructionPoolIndex];
    }
}
