/*
 * Story action that changes which enemy affiliations the unit spawn manager may use.
 */
using UnityEngine;

public class StoryActionRaidPartyModifier : StoryAction
{
    private bool _replaceCurrentAffiliations;
    private EnemyAffiliation _newAffiliation;
    private EnemyUnitSpawnManager _unitSpawnManager;

    public StoryActionRaidPartyModifier(bool replaceCurrentAffiliation, EnemyAffiliation newAffiliation, EnemyUnitSpawnManager unitSpawnManager)
    {
        this._replaceCurrentAffiliations = replaceCurrentAffiliation;
        this._newAffiliation = newAffiliation;
        this._unitSpawnManager = unitSpawnManager;
    }

    public void Activate()
    {
        // True passes the new affiliation to SetPossibleAffiliationToSpawn; false passes it to
        // AddPossibleAffiliationSpawn instead.
        if (this._replaceCurrentAffiliations)
            this._unitSpawnManager.SetPossibleAffiliationToSpawn(this._newAffiliation);
        else
            this._unitSpawnManager.AddPossibleAffiliationSpawn(this._newAffiliation);
    }
}
