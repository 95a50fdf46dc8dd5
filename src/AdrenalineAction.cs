/*
 * Performs a rally. Each remaining target picks an extra action at once and runs it, and the rally
 * itself finishes only after all those actions have. The ally and enemy lists given at preparation
 * are kept and used for the targets' picks, preparations and executions. The action can only be
 * afforded when its owner's formation has more than one character and the purchaser also allows
 * it.
 */
using System.Collections.Generic;

public class AdrenalineAction : AnimatedCombatAction
{
    List<CombatCharacter> _allies;
    List<CombatCharacter> _enemies;
    PerformActionCallback _callback;
    CombatCharacter _owner;
    int _actionsWaitingOn;

	public AdrenalineAction(ITargetPicker targetPicker, ITargetedCombatAnimation combatAnimation, IActionPurchaser actionPurchaser, 
        CombatCharacter owner, bool isRanged, bool isFirstStrike, string name, string description) : 
        base(targetPicker, combatAnimation, actionPurchaser, owner, isRanged, isFirstStrike, name, description)
    {
        _owner = owner;
    }

    public override bool CanAfford()
    {
        return _owner.Formation.Characters.Count > 1 && 
            base.CanAfford();
    }

    public override void PrepareForExecute(List<CombatCharacter> allies, List<CombatCharacter> enemies, CombatActionSpace.FinishedPreparingToExecute callback)
    {
        // Kept because PerformAction needs these lists later and receives none itself.
        _allies = allies;
        _enemies = enemies;
        base.PrepareForExecute(allies, enemies, callback);
    }

    protected override void PerformAction(PerformActionCallback callback)
    {
        _callback = callback;
        // The rally completes once, after every target's extra action has finished, or at once
        // when no target is left.
        _actionsWaitingOn = Targets.Count;
        if (_actionsWaitingOn == 0)
        {
            _callback();
            return;
        }

        foreach (CombatCharacter target in Targets)
        {
            // Each target picks against the same stored lists, and EarlyActionPrepared is called
            // back with the action it chose.
            target.BeginPickingAction(_allies, _enemies, EarlyActionPrepared);
        }
    }

    private void EarlyActionPrepared(ICombatAction action, CombatCharacter actionOwner)
    {
        // The nested action runs once its preparation (target picking) has finished.
        action.PrepareForExecute(_allies, _enemies, () => action.Execute(_allies, _enemies, ActionFinishedExecuting));
    }

    private void ActionFinishedExecuting()
    {
        // The count starts at the number of targets. For example, with 3 targets the rally's
        // callback runs when the third nested action finishes.
        _actionsWaitingOn--;
        if (_actionsWaitingOn == 0)
        {
            _callback();
        }
    }
}
