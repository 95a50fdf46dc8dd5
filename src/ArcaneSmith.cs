/*
 * A gold-cost building that runs the base reward and then calls the sorcerer level-up system with
 * an argument of 1 and an empty completion callback.
 */
using UnityEngine;

public class ArcaneSmith  : GoldCostBuilding {
    private SorcererLevelUpSystem _levelUpSystem;

    public ArcaneSmith(SorcererLevelUpSystem levelUpSystem, int turnsToBuild, int goldCost, InfluenceManager influenceManager, string visualsName, IBuildingVisualsFactory buildingFactory)
        : base(turnsToBuild, goldCost, influenceManager, visualsName, buildingFactory)
  {
      _levelUpSystem = levelUpSystem;      
  }

    protected override void Reward()
    {
        base.Reward();
        _levelUpSystem.GetNewArtifacts(1, Finished);
    }

    private void Finished() {
    }
}
