using System.Collections.Generic;

/// <summary>
/// Rally move: each target immediately picks and runs an extra action, outside the normal phase
/// order.
/// </summary>
public class AdrenalineAction : AnimatedCombatAction
{
    List<CombatCharacter> _allies;
    List<CombatCharacter> _enemies;
    PerformActionCallback _callback;
    CombatCharacter _owner;

	public AdrenalineAction(ITargetPicker targetPicker, ITargetedCombatAnimation combatAnimation, IActionPurchaser actionPurchaser, 
        CombatCharacter owner, bool isRanged, bool isFirstStrike, string name, string description) : 
        base(targetPicker, combatAnimation, actionPurchaser, owner, isRanged, isFirstStrike, name, description)
    {
        _owner = owner;
    }

    public override bool CanAfford()
    {
        // Requires at least one other character in the owner's formation besides the owner.
        return _owner.Formation.Characters.Count > 1 && 
            base.CanAfford();
    }

    public override void PrepareForExecute(List<CombatCharacter> allies, List<CombatCharacter> enemies, CombatActionSpace.FinishedPreparingToExecute callback)
    {
        _allies = allies;
        _enemies = enemies;
        base.PrepareForExecute(allies, enemies, callback);
    }

    protected override void PerformAction(PerformActionCallback callback)
    {
        _callback = callback;

        foreach (CombatCharacter target in Targets)
        {
            // With several targets, each finished nested action calls _callback. The rally's
            // completion can therefore fire once per target, and it never fires when Targets is
            // empty.
            target.BeginPickingAction(_allies, _enemies, EarlyActionPrepared);
        }
    }

    private void EarlyActionPrepared(ICombatAction action, CombatCharacter actionOwner)
    {
        // The nested action is executed straight away without waiting for its preparation
        // callback. This relies on that preparation finishing synchronously.
        action.PrepareForExecute(_allies, _enemies, () => { });
        action.Execute(_allies, _enemies, ActionFinishedExecuting);
    }

    private void ActionFinishedExecuting()
    {
        _callback();
    }
}
