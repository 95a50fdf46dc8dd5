/*
 * A gold-cost building whose reward, after the base reward, asks the level-up system for one new
 * spell choice; the completion callback it passes does nothing.
 */
using UnityEngine;

public class Spellcrafter : GoldCostBuilding
{
    SorcererLevelUpSystem _levelUpSystem;

    public Spellcrafter( SorcererLevelUpSystem levelUpSystem, int turnsToBuild, int goldCost, InfluenceManager influenceManager, string visualsName, IBuildingVisualsFactory buildingFactory ) : base ( turnsToBuild, goldCost, influenceManager, visualsName, buildingFactory )
    {
        _levelUpSystem = levelUpSystem;
    }

    protected override void Reward()
    {
        base.Reward();
        _levelUpSystem.GetNewSpells( 1, Finished );
    }

    private void Finished()
    {
    }
}
