using UnityEngine;
using CombatActionSpace;

/// <summary>
/// Hits as hard as the soul eater has souls at the moment it lands; no souls are spent.
/// </summary>
public class DamageBasedOnSoulsAction : DamageTargetsAction
{
	private SoulEater _soulEater;

	public DamageBasedOnSoulsAction(ITargetPicker targetPicker, ITargetedCombatAnimation combatAnimation, IActionPurchaser actionPurchaser, CombatCharacter owner, bool isRanged, bool isFirstStrike, string name, string description, SoulEater soulEater)
		: base(0, targetPicker, combatAnimation, actionPurchaser, owner, isRanged, isFirstStrike, name, description)
	{
		_soulEater = soulEater;
	}

	protected override void PerformAction(PerformActionCallback callback)
	{
		Damage = _soulEater.Souls;
		base.PerformAction(callback);
	}
}
