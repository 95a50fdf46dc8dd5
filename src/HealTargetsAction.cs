using UnityEngine;
using CombatActionSpace;

/// <summary>
/// Heals every picked target by the same amount, never above its MaxHP.
/// </summary>
public class HealTargetsAction : AnimatedCombatAction
{
	private int _heal;

	public HealTargetsAction(int heal, ITargetPicker targetPicker, ITargetedCombatAnimation combatAnimation, IActionPurchaser actionPurchaser, CombatCharacter owner, bool isRanged, bool isFirstStrike, string name, string description)
		: base(targetPicker, combatAnimation, actionPurchaser, owner, isRanged, isFirstStrike, name, description)
	{
		_heal = heal;
	}

	protected override void PerformAction(PerformActionCallback callback)
	{
		foreach (CombatCharacter character in Targets)
		{
			character.Heal(_heal);
		}
		callback();
	}
}
