/*
 * A gold-cost building whose completion reward, after the base reward, lowers notoriety by a fixed
 * amount.
 */
using UnityEngine;

public class Skullstatue : GoldCostBuilding {

    private NotorietyManager _notorietyManager;
    private int _notorietyRemoval;

    // ---------------------------------------------------------------------------------
    public Skullstatue(NotorietyManager notorietyManager, int notorietyRemoval, int turnsToBuild, int goldCost, InfluenceManager influenceManager, string visualsName, IBuildingVisualsFactory buildingFactory) : base(turnsToBuild, goldCost, influenceManager, visualsName, buildingFactory) {

        _notorietyManager = notorietyManager;
        _notorietyRemoval = notorietyRemoval;
    }

    // ---------------------------------------------------------------------------------
    protected override void Reward() {

        // The base reward runs first, so its effects happen before the notoriety drop.
        base.Reward();

        // The removal is applied negated, e.g. a removal of 5 is passed as -5.
        _notorietyManager.ChangeNotorietyValue(-_notorietyRemoval, false);
    }
}
