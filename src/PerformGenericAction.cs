using System;
using CombatActionSpace;

/// <summary>
/// Runs a caller-supplied action once when it lands; the targets only place the animation.
/// </summary>
public class PerformGenericAction : AnimatedCombatAction
{
	private Action _action;

	public PerformGenericAction(Action action, ITargetPicker targetPicker, ITargetedCombatAnimation combatAnimation, IActionPurchaser actionPurchaser, CombatCharacter owner, bool isRanged, bool isFirstStrike, string name, string description)
		: base(targetPicker, combatAnimation, actionPurchaser, owner, isRanged, isFirstStrike, name, description)
	{
		_action = action;
	}

	protected override void PerformAction(PerformActionCallback callback)
	{
		_action();
		callback();
	}
}
