/*
 * Applies a caller-supplied setup callback to every picked target, then reports completion. The
 * delegate holds all of the effect's logic, so one class covers any effect that needs no damage
 * roll.
 */
using UnityEngine;
using CombatActionSpace;

public class ApplyEffectToTargetsAction : AnimatedCombatAction
{
    public delegate void SetupEffectDelegate(CombatCharacter character);
    private SetupEffectDelegate _effectDelegate;

    public ApplyEffectToTargetsAction(SetupEffectDelegate effectDelegate, ITargetPicker targetPicker, ITargetedCombatAnimation combatAnimation, IActionPurchaser actionPurchaser, CombatCharacter character, bool isRanged, bool isFirstStrike, string name, string description)
                : base(targetPicker, combatAnimation, actionPurchaser, character, isRanged, isFirstStrike, name, description)
    {
        _effectDelegate = effectDelegate;
    }

    protected override void PerformAction(PerformActionCallback callback)
    {
        foreach (CombatCharacter character in Targets)
        {
            // Runs once per target in Targets order, and the callback below runs only after every
            // delegate call has returned.
            _effectDelegate(character);
        }

        callback();
    }
}
