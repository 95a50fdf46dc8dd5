using UnityEngine;
using CombatActionSpace;

/// <summary>
/// Deals the same damage to every picked target. The damage is fixed when the action is built (the
/// factories pass the owner's Strength at that moment) and can be raised later through Damage.
/// </summary>
public class DamageTargetsAction : AnimatedCombatAction
{
	public int Damage { get; set; }

	public DamageTargetsAction(int damage, ITargetPicker targetPicker, ITargetedCombatAnimation combatAnimation, IActionPurchaser actionPurchaser, CombatCharacter owner, bool isRanged, bool isFirstStrike, string name, string description)
		: base(targetPicker, combatAnimation, actionPurchaser, owner, isRanged, isFirstStrike, name, description)
	{
		Damage = damage;
	}

	/// <summary>
	/// Only a melee hit lets each target answer the attacker (counters, traps).
	/// </summary>
	protected virtual void CheckAttack()
	{
		if (IsRanged())
		{
			return;
		}

		foreach (CombatCharacter target in Targets)
		{
			target.Attacked(Owner, _combatAnimation);
		}
	}

	protected override void PerformAction(PerformActionCallback callback)
	{
		CheckAttack();
		foreach (CombatCharacter target in Targets)
		{
			target.Damage(Damage);
		}
		callback();
	}
}
