/*
 * Spawns chasing enemies at registered map locations. Locations are registered through
 * RegisterLocationStatus, and only those that allow spawns are kept. SpawnNewEnemyUnit picks a
 * location with GetRandomSpawningLocation, asks the encounter generator for an enemy with a random
 * affiliation from _affiliationsToSpawn, and teleports it there. The player and the location list
 * are static, so every instance shares them. The constructor clears the list and replaces the
 * player, so locations must be registered after the manager is built.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyUnitSpawnManager
{
    private const float kSpawnChance = 0.03f;
    /// <summary>
    /// Locations strictly closer than this to the player are excluded, so one at exactly 5 can
    /// still be picked.
    /// </summary>
    private const int kTooCloseToSpawnRange = 5;
    private static MapCharacter _player;

    private RandomEncounterGenerator _randomEncounterGenerator;
    /// <summary>
    /// Duplicates are allowed and weight the random pick: with Human listed twice and one other
    /// affiliation, Human is chosen two times in three.
    /// </summary>
    private List<EnemyAffiliation> _affiliationsToSpawn = new List<EnemyAffiliation>();

    public EnemyUnitSpawnManager(MapCharacter player, RandomEncounterGenerator randomEncounterGenerator)
    {
        _affiliationsToSpawn.Add(EnemyAffiliation.Human);
        
        // Because the list is static, a new manager drops every location registered with an
        // earlier one.
        _spawningLocationStatuses.Clear();
        FactoryRegistrationManager.RegisterEnemyUnitSpawnManager(this);
        _player = player;
        _randomEncounterGenerator = randomEncounterGenerator;
    }

    private static List<LocationStatus> _spawningLocationStatuses = new List<LocationStatus>();
    public void RegisterLocationStatus(LocationStatus status)
    {
        // Registering the same status twice adds it twice, which doubles its weight among tied
        // candidates.
        if (status.DoesAllowUnitSpawns == true)
        {
            _spawningLocationStatuses.Add(status);
        }
    }

    public void SpawnNewEnemyUnit(CombatEncounterData.EncounterDifficulty difficulty)
    {
        LocationStatus spawningLocation = GetRandomSpawningLocation();

        // The int overload of Random.Range excludes its upper bound, so the index stays within
        // 0..Count-1.
        ChasingEnemyCharacter newChasingEnemy = _randomEncounterGenerator.CreateRandomChasingEnemy(difficulty, _affiliationsToSpawn[Random.Range(0, _affiliationsToSpawn.Count)]);
        
        // Teleport uses the grid Position, the same coordinates the distance checks use, and not
        // the art-space WorldPosition.
        newChasingEnemy.Teleport(spawningLocation.Position);
    }

    public void AddPossibleAffiliationSpawn(EnemyAffiliation newAffiliation)
    {
        _affiliationsToSpawn.Add(newAffiliation);
    }

    public void SetPossibleAffiliationToSpawn(EnemyAffiliation newAffiliation)
    {
        _affiliationsToSpawn.Clear();
        // After this the list holds exactly one affiliation, so it is never left empty.
        AddPossibleAffiliationSpawn(newAffiliation);
    }

    /// <summary>
    /// Sorts by distance, drops locations closer than kTooCloseToSpawnRange, then picks one of the
    /// first three survivors, or of all of them when fewer remain.
    /// </summary>
    public static LocationStatus GetRandomSpawningLocation()
    {
        // Sorting and filtering a copy leaves the shared registered list untouched.
        List<LocationStatus> sortedList = new List<LocationStatus>(_spawningLocationStatuses);
        sortedList.Sort(CompareLocationsClosenessToPlayer);
        sortedList.RemoveAll(IsLocationTooClose);

        // With 5 survivors the index is 0..2, and with 2 survivors it is 0..1. At least one
        // location must lie 5 or more away from the player for the index to exist.
        return sortedList[Random.Range(0, Mathf.Min(3, sortedList.Count))];
    }

    static private int CompareLocationsClosenessToPlayer(LocationStatus a, LocationStatus b)
    {
        float distanceAwayA = (a.Position - _player.GraphPosition).magnitude;
        float distanceAwayB = (b.Position - _player.GraphPosition).magnitude;

        // The difference is scaled by 10 and truncated, so distances within 0.1 of each other
        // compare as equal. For 3.25 against 3.2, 0.05*10 = 0.5 truncates to 0, and the sort may
        // leave such ties in either order.
        return (int)((distanceAwayA-distanceAwayB)*10);
    }

    static private bool IsLocationTooClose(LocationStatus loc)
    {
        float distanceToPlayer = (loc.Position-_player.GraphPosition).magnitude;
        return (distanceToPlayer < kTooCloseToSpawnRange);
    }
}
