/*
 * Loads the encounter data prefab from Resources and builds a generator from its two arrays and
 * the static _soulEater.
 */
using UnityEngine;

public class RandomEncounterGeneratorFactory {

    /// <summary>
    /// Read only when a generator is created, so it must be assigned before
    /// CreateRandomEncounterGenerator runs. Later changes do not reach generators already built.
    /// </summary>
    public static SoulEater _soulEater;

    // --------------------------------------------------------------------------------------------
    public static RandomEncounterGenerator CreateRandomEncounterGenerator()
    {
        GameObject go = Resources.Load("Prefabs/RandomEncounterGeneratorData") as GameObject;

        RandomEncounterGeneratorData data = go.GetComponent<RandomEncounterGeneratorData>();
        RandomEncounterGenerator generator = new RandomEncounterGenerator(data._encounterDifficultyDetails, data._enemyDetails, _soulEater);
     
        return generator;
    }
}
