/*
 * Runs the rounds of a game. On activation it sets three rounds, fills a shuffled pool of ritual
 * descriptions loaded from the RitualMetas resources and starts AllBowRoundState. Each round takes
 * the next description from the pool. PonderState counts the rounds down and calls FinishRounds,
 * which moves the parent FSM to voting.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class RoundFSM : AbstractFSM {
    private const int ROUND_COUNT = 3;


    /// <summary>
    /// AllBowRoundState sets this each round, and the instruction and action states read it.
    /// </summary>
    public Ritual Ritual;
    public int RoundsLeft;


    private List<RitualMeta> ritualMetaPool = new List<RitualMeta>();


    public void FinishRounds() {
        fsm.GotoState<VotingFSM>();
    }


    /// <summary>
    /// Descriptions are taken from the front, so none repeats until the pool has run out. An empty
    /// pool is refilled and reshuffled first.
    /// </summary>
    public RitualMeta GetNextRitualMeta() {
        if(ritualMetaPool.Count == 0) {
            RefillRitualMetaPool();
        }

        var ritualMeta = ritualMetaPool[0];
        ritualMetaPool.RemoveAt(0);
        return ritualMeta;
    }


    protected override void OnActivate() {
        base.OnActivate();

        RoundsLeft = ROUND_COUNT;
        RefillRitualMetaPool();

        GotoState<AllBowRoundState>();
    }


    private void RefillRitualMetaPool() {
        ritualMetaPool = new List<RitualMeta>();
        var ritualMetaFiles = new List<TextAsset>(Resources.LoadAll<TextAsset>("RitualMetas"));
        // A random key drawn once per file gives every order the same chance.
        ritualMetaFiles = ritualMetaFiles.OrderBy(a => Random.Range(0f, 1f)).ToList();

        foreach(var ritualMetaFile in ritualMetaFiles) {
            // Each text asset is parsed into one RitualMeta, so the pool holds as many entries as
            // files were found.
            var ritualMeta = SerializeHelper.Deserialize<RitualMeta>(ritualMetaFile.text);
            ritualMetaPool.Add(ritualMeta);
        }
    }
}
