using UnityEngine;
using CombatActionSpace;

/// <summary>
/// Damages its targets, then runs the delegate once on the owner (heal, strength or block for the
/// attacker).
/// </summary>
public class DamageAndDoSomething : DamageTargetsAction
{
	private ApplyEffectToTargetsAction.SetupEffectDelegate _doSomething;

	public DamageAndDoSomething(ApplyEffectToTargetsAction.SetupEffectDelegate doSomething, int damage, ITargetPicker targetPicker, ITargetedCombatAnimation combatAnimation, IActionPurchaser actionPurchaser, CombatCharacter owner, bool isRanged, bool isFirstStrike, string name, string description)
		: base(damage, targetPicker, combatAnimation, actionPurchaser, owner, isRanged, isFirstStrike, name, description)
	{
		_doSomething = doSomething;
	}

	protected override void PerformAction(PerformActionCallback callback)
	{
		base.PerformAction(delegate {
			_doSomething(Owner);
			callback();
		});
	}
}
