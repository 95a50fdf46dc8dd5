/*
 * A gold-cost building whose one-time reward, given via AttemptToReward after construction ends,
 * adds fixed fire, earth and water mana to the sorcerer mana system.
 */
using UnityEngine;

/// <summary>
/// Building that generates mana for the player when built.
/// </summary>
public class ManaShrine : GoldCostBuilding
{
	#region Private

	SorcererManaSystem _sorcererManaSystem;

	int _fireMana;
	int _earthMana;
	int _waterMana;

	#endregion

	#region Constructors

	public ManaShrine(SorcererManaSystem sorcererManaSystem, int fireMana, int earthMana, int waterMana, int turnsToBuild, int goldCost, InfluenceManager influenceManager, string visualsName, IBuildingVisualsFactory buildingFactory) 
		: base(turnsToBuild, goldCost, influenceManager, visualsName, buildingFactory)
	{
		_sorcererManaSystem = sorcererManaSystem;
		_fireMana = fireMana;
		_earthMana = earthMana;
		_waterMana = waterMana;
	}

	#endregion

	#region Functions

	protected override void Reward ()
	{
		// The base call marks the reward as given, so AttemptToReward won't run this again.
		base.Reward ();

		// Zero or negative amounts are skipped; each positive amount is added with Vector2.zero as
		// its position.
		if (_fireMana > 0)
		{
			_sorcererManaSystem.AddFireMana(_fireMana, Vector2.zero);
		}
		if (_earthMana > 0)
		{
			_sorcererManaSystem.AddEarthMana(_earthMana, Vector2.zero);
		}
		if (_waterMana > 0)
		{
			_sorcererManaSystem.AddWaterMana(_waterMana, Vector2.zero);
		}
	}

	#endregion
}
