/*
 * A gold-cost building whose one-time reward, after construction ends and AttemptToReward is
 * called, raises gold per turn by a fixed amount through the influence manager.
 */
using UnityEngine;

/// <summary>
/// Building that generates gold for the player when built.
/// </summary>
public class MineBuilding : GoldCostBuilding
{
	#region Private

	InfluenceManager _influenceManager;
	int _goldPerTurn;

	#endregion

	#region Constructors

	public MineBuilding(int goldPerTurn, int turnsToBuild, int goldCost, InfluenceManager influenceManager, string visualsName, IBuildingVisualsFactory buildingFactory) 
		: base(turnsToBuild, goldCost, influenceManager, visualsName, buildingFactory)
	{
		_influenceManager = influenceManager;
		_goldPerTurn = goldPerTurn;
	}

	#endregion

	#region Functions

	protected override void Reward ()
	{
		// The base call marks the reward as given, preventing a second increase.
		base.Reward ();
		_influenceManager.ModifyGoldPerTurn(_goldPerTurn);
	}

	#endregion
}
