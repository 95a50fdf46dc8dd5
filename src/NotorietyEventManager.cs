using System.Collections.Generic;
using UnityEngine;

public class NotorietyEventManager {

    public delegate void EnemySpawnDelegate();

    // ==================================================================================
    // Events
    // ==================================================================================
    public event EnemySpawnDelegate EnemySpawnEvent = delegate { };

    // ---------------------------------------------------------------------------------
    // Member Variables
    // ---------------------------------------------------------------------------------
    private int[] _numEnemySpawnsPerNotorietyLevel = { 3, 3, 5, 3 }; // Hard coding this is bad.
	private List<int> _valuesForEnemySpawns = new List<int>();
    private int _notorietyIndex = 0;
    private EnemyUnitSpawnManager _spawnManager = null;
    private CombatEncounterData.EncounterDifficulty _notoriety;

    // ---------------------------------------------------------------------------------
    // Member Functions
    // ---------------------------------------------------------------------------------
    public NotorietyEventManager(int maxValue, EnemyUnitSpawnManager spawnManager, CombatEncounterData.EncounterDifficulty difficulty)
    {
        CreateValuesForEnemySpawns(_numEnemySpawnsPerNotorietyLevel[0], maxValue);
        _spawnManager = spawnManager;
        _notoriety = difficulty;
    }

    // ---------------------------------------------------------------------------------
    /// Creates the numbers for when the notoriety manager should spawn enemies, as
    ///  opposed to calculating the random value each turn.
    /// <param name="numSpawns"></param> The number of spawns we are going to create.
    /// <param name="maxValue"></param> The farthest value in the range we are picking for.
	// ---------------------------------------------------------------------------------
	private void CreateValuesForEnemySpawns(int numSpawns, int maxValue)
	{
		_valuesForEnemySpawns.Clear();
		for (int i = 0; i < numSpawns; ++i) {
            SetupValueForSpawn(maxValue);
        }

		// Sorted ascending so index 0 is always the next threshold to reach.
		_valuesForEnemySpawns.Sort();
	}

    // ---------------------------------------------------------------------------------
    /// <param name="maxValue"></param> The maximum number for when random
    ///     enemies can be spawned.
    // ---------------------------------------------------------------------------------
    private void SetupValueForSpawn(int maxValue)
    {
        // Unity's integer Random.Range excludes maxValue, so thresholds fall in 10 to maxValue -
        // 1.
        int newSpawnValue = Random.Range(10, maxValue); // Starts at 10, as there is no point in spawning an enemy before 10.
        // Duplicate thresholds are rerolled, so maxValue - 10 must be at least numSpawns or this
        // recursion never ends.
        if (_valuesForEnemySpawns.Contains(newSpawnValue)) {
            SetupValueForSpawn(maxValue);
        }
        else {
            _valuesForEnemySpawns.Add(newSpawnValue);
        }
    }

    // ---------------------------------------------------------------------------------
	/// If the value increases enough to trigger the random enemy, spawn one
    ///  and delete the value from our list.
    /// <param name="newValue"></param> The new notoriety level.
	// ---------------------------------------------------------------------------------
	public void ValueIncreased(int newValue)
	{
		if (_valuesForEnemySpawns.Count > 0) {
            // Only one spawn per call, even if the new value passes several thresholds at once.
            if (_valuesForEnemySpawns[0] <= newValue) {
                SpawnEnemy();
            }
		}
	}

    // ---------------------------------------------------------------------------------
    private void SpawnEnemy()
    {
        _valuesForEnemySpawns.RemoveAt(0);
        _spawnManager.SpawnNewEnemyUnit(_notoriety);
        EnemySpawnEvent();
    }

    // ---------------------------------------------------------------------------------
    /// <param name="maxValue"></param> The new largest notoriety value.
    /// <param name="notoriety"></param> The new notoriety level.
    // ---------------------------------------------------------------------------------
    public void NotorietyIncreased(int maxValue, CombatEncounterData.EncounterDifficulty notoriety)
    {
        // Reaching a new notoriety level forces one pending spawn before the thresholds are
        // rebuilt for that level.
        if (_valuesForEnemySpawns.Count > 0)
        {
            SpawnEnemy();
        }

        _notoriety = notoriety;
        _notorietyIndex++;
        // The index grows by one per level; past the fourth entry of the per-level table this
        // indexes out of range.
        CreateValuesForEnemySpawns(_numEnemySpawnsPerNotorietyLevel[_notorietyIndex], maxValue);
    }
}
