/*
 * Two ranged damage actions that hit only the first picked target. One also spends random mana
 * from the sorcerer's pool. The other generates mana when its hit is large enough to finish the
 * target.
 */
using UnityEngine;


public class BurnManaAction : DamageTargetsAction
{
	private ISorcererManaSystem _manaSystem;
	private int _manaBurned = 5;

	public BurnManaAction(int damage, ITargetPicker targetPicker, ITargetedCombatAnimation combatAnimation, IActionPurchaser actionPurchaser, CombatCharacter owner, ISorcererManaSystem manaSystem, int manaBurned,
	                      string name, string descriptionName) 
		: base(damage, targetPicker, combatAnimation, actionPurchaser, owner, true, false, name, descriptionName)
	{
		_manaSystem = manaSystem;
		_manaBurned = manaBurned;
	}

	protected override void PerformAction (PerformActionCallback callback)
	{
		if (Targets.Count > 0)
		{
			// Mana is spent before the damage and only when there is a target; with no targets,
			// only the callback runs.
			_manaSystem.SpendRandomMana (_manaBurned, new Vector3 (0, 0.1f, 0));
			Targets [0].Damage (Damage);
		}
		callback ();
	}
}



public class BurnEssenceAction : DamageTargetsAction
{
	private ISorcererManaSystem _manaSystem;
	private int _manaRecovered = 5;
	
	public BurnEssenceAction(int damage, ITargetPicker targetPicker, ITargetedCombatAnimation combatAnimation, 
	                         IActionPurchaser actionPurchaser, CombatCharacter owner, ISorcererManaSystem manaSystem, int manaRecovered,
	                         string name, string descriptionName) 
		: base(damage, targetPicker, combatAnimation, actionPurchaser, owner, true, false, name, descriptionName)
	{
		_manaSystem = manaSystem;
		_manaRecovered = manaRecovered;
	}
	
	protected override void PerformAction (PerformActionCallback callback)
	{
		if (Targets.Count > 0)
		{
			// Checked before Damage so it sees the target's values before the hit. For example, a
			// living target with HP 4 and block 2, hit for 6, gives 6 <= 6, so mana is generated
			// _manaRecovered times.
			if (Targets[0].HP > 0 && Targets[0].HP + Targets[0].Block <= Damage)
			{
				for (int i = 0; i < _manaRecovered; i++)
				{
					_manaSystem.GenerateMana(new Vector2(0,0));
				}
			}
			Targets [0].Damage (Damage);
		}
		
		callback ();
	}
}
