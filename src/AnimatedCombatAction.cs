/*
 * Base for combat actions that pay a cost, pick targets, play a targeted animation and then apply
 * an effect defined by a subclass in PerformAction. PrepareForExecute pays the cost and starts the
 * target picker; the picker's completion is passed on to the preparation callback. Execute
 * confirms the targets. With no targets left it performs at once; otherwise it waits any set
 * delay, animates, and performs when the animation reports finished. After PerformAction's
 * callback, ActionFinishedExecutingEvent is raised and then the execution callback runs.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public abstract class AnimatedCombatAction : GameAction.IAction, ICombatAction
{
    public delegate void PerformActionCallback();
    /// <summary>
    /// Both events start with an empty handler, so they can be raised without a null check.
    /// </summary>
    public event GameAction.ActionExecutedDelegate ActionExecutedEvent = () => { };
    public event Action ActionFinishedExecutingEvent = () => { };

    protected ITargetedCombatAnimation _combatAnimation;

    private ITargetPicker _targetPicker;
    private IActionPurchaser _actionPurchaser;
    private bool _isRanged, _isFirstStrike;
    private string _description;
    private bool _isActive;
    private CombatActionSpace.FinishedPreparingToExecute _finishedDelegate;
    private CombatActionSpace.FinishedExecuting _finishedExecutingDelegate;
    private int _orderValue;
    private bool _requiresFocus;
    private float _actionExecutionDelay;

    public string Name { get; private set; }
    protected ITargetPicker TargetPicker { get; private set; }
    public CombatCharacter Owner { get; private set; }
    protected List<CombatCharacter> Targets { get; private set; }
    
    public AnimatedCombatAction(ITargetPicker targetPicker, ITargetedCombatAnimation combatAnimation, IActionPurchaser actionPurchaser,
        CombatCharacter owner, bool isRanged, bool isFirstStrike, string name, string description)
    {
        _combatAnimation = combatAnimation;
        _isRanged = isRanged;
        _isFirstStrike = isFirstStrike;
        _targetPicker = targetPicker;
        // Subclasses reach the same picker through this property.
        TargetPicker = _targetPicker;
        _actionPurchaser = actionPurchaser;
        Name = name;
        _description = description;
        Owner = owner;
    }

    public virtual string UpdateDescription(string description) { return description; }

    public virtual bool CanAfford()
    {
        return _actionPurchaser.CanAfford();
    }

    public void MakeActionUseable(CombatCharacter character, IWorldSpellPicker spellPicker, ICombatSpellPicker cSpellPicker)
    {
        ActionActivator.MakeCombatActionUseable(character, cSpellPicker, this);
    }

    public void MakeActionUseable(CombatCharacter character, IWorldSpellPicker spellPicker, ICombatSpellPicker cSpellPicker, Vector3 startPosition)
    {
        ActionActivator.MakeCombatActionUseable(character, cSpellPicker, this, startPosition);
    }

    public void DelayActionExecution(float amount)
    {
        _actionExecutionDelay = amount;
    }

    public List<ICombatAction> GetNestedActions()
    {
        return new List<ICombatAction>();
    }

    public virtual void PrepareForExecute(List<CombatCharacter> allies, List<CombatCharacter> enemies, CombatActionSpace.FinishedPreparingToExecute callback)
    {
        // The cost is paid at preparation, before any target is picked; Unpurchase hands it back
        // through the same purchaser.
        _actionPurchaser.PurchaseAction();
        _finishedDelegate = callback;
        _targetPicker.BeginPicking(allies, enemies, Owner, FinishedTargetPicking);
    }

    private void FinishedTargetPicking()
    {
        _finishedDelegate();
    }

    public virtual void Execute(List<CombatCharacter> allies, List<CombatCharacter> enemies, CombatActionSpace.FinishedExecuting callback)
    {
        ActionExecutedEvent();

        Owner.ActionPerformed();
        _targetPicker.ConfirmPick(allies, enemies);
        _finishedExecutingDelegate = callback;

        // Targets is the picker's own list as it stands after ConfirmPick.
        Targets = _targetPicker.Targets;

        // With no targets the animation is skipped. The targeted animations here read targets[0],
        // so they cannot be prepared with an empty list.
        if (Targets.Count == 0)
        {
            PerformAction(ActionFinishedPerforming);
        }
        else
        {
            Delayer.DelayAction(Animate, _actionExecutionDelay);
            // A delay applies to one execution only. After it is scheduled it is reset to 0, so
            // the next Execute runs at once unless DelayActionExecution is called again.
            _actionExecutionDelay = 0.0f;
        }
    }

    private void Animate()
    {
        _combatAnimation.PrepareAnimation(Targets);
        // The flag is set before BeginAnimation, so an animation that calls back synchronously is
        // still accepted.
        _isActive = true;
        _combatAnimation.BeginAnimation(AnimationFinished);
    }

    protected abstract void PerformAction(PerformActionCallback callback);

    private void ActionFinishedPerforming()
    {
        if (_orderValue < 0) { _orderValue = -1; } //kinda a hack, its here to make confusing action indexes cancel out
        ActionFinishedExecutingEvent();
        _finishedExecutingDelegate();
    }

    private void AnimationFinished()
    {
        // A finished report that arrives when the action is not active is ignored, so a second
        // report does not perform the action twice.
        if (!_isActive)
        {
            return;
        }

        PerformAction(ActionFinishedPerforming);
        // The flag is cleared only after PerformAction returns.
        _isActive = false;
    }

    public void SetOwnerVisuals(ICombatCharacterVisuals visuals)
    {
        _combatAnimation.SetOwnerVisuals(visuals);
    }

    public bool IsRanged()
    {
        return _isRanged;
    }

    public bool IsFirstStrike()
    {
        return _isFirstStrike;
    }

    public string GetDescription()
    {
        return _description;
    }

    public void SetOrderValue(int orderValue)
    {
        _orderValue = orderValue;

    }

    public void Unpurchase()
    {
        _actionPurchaser.ReturnCost();
    }

    public void SetRequiresFocus()
    {
        _requiresFocus = true;
    }

    public bool RequiresFocus()
    {
        return _requiresFocus;
    }

    public bool IsPlayerAction()
    {
        return Owner == GlobalPlayer.PlayerCombatCharacter;
    }
}
