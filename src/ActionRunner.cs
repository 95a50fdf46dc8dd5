/*
 * Runs one turn of combat actions for an attacking side and a defending side, in set phases. Each
 * action is wrapped in a helper that holds its owner's side as allies and the other side as
 * enemies. PrepareActionsForExecution starts every helper's preparation and counts the reports
 * back. When the last one arrives, it appends nested actions and calls the caller back. After
 * that, ExecuteFirstStrikeActions or ExecuteNormalActions runs the defenders' phase and then the
 * attackers' phase, each chained through the executor's callback. Both paths end by setting
 * IsComplete and calling the callback given to that execution call.
 */
using System.Collections.Generic;
using System;

public class ActionRunner
{
    public delegate void FinishedExecutingActions();
    public delegate void FinishedPreparingActionsDelegate();

    public bool IsComplete { get; private set; }
    List<ActionExecutingHelper> _attackerActionHelpers = new List<ActionExecutingHelper>();
    List<ActionExecutingHelper> _defenderActionHelpers = new List<ActionExecutingHelper>();
    /// <summary>
    /// Holds the list handed to the executor for the current phase. It is rebuilt from a side list
    /// in every phase, so filtering it by first strike never removes anything from the side lists.
    /// </summary>
    List<ActionExecutingHelper> _actionsExecuting;

    //preparation stuff
    private int _actionPreparationsWaitingOn;
    private FinishedPreparingActionsDelegate _finishedPreparingCallback;

    //execution stuff
    private FinishedExecutingActions _finishedExecutingActionsCallback;
    private ActionExecutor _actionExecutor;

    /// <summary>
    /// Defender helpers get the defenders as allies and the attackers as enemies; attacker helpers
    /// get the reverse.
    /// </summary>
    public ActionRunner(List<ICombatAction> attackerActions, List<ICombatAction> defenderActions, List<CombatCharacter> attackers, List<CombatCharacter> defenders)
    {
        foreach(ICombatAction action in defenderActions)
        {
            _defenderActionHelpers.Add(new ActionExecutingHelper(action, defenders, attackers));
        }

        foreach(ICombatAction action in attackerActions)
        {
            _attackerActionHelpers.Add(new ActionExecutingHelper(action, attackers, defenders));
        }

        IsComplete = false;
    }

    /// <summary>
    /// Swaps in new character lists for every helper, keeping the side mapping the constructor
    /// uses.
    /// </summary>
    public void UpdateCombatants(List<CombatCharacter> attackers, List<CombatCharacter> defenders)
    {
        foreach(ActionExecutingHelper helper in _attackerActionHelpers)
        {
            helper.UpdateCombatants(attackers, defenders);
        }

        foreach(ActionExecutingHelper helper in _defenderActionHelpers)
        {
            helper.UpdateCombatants(defenders, attackers);
        }
    }

    public void PrepareActionsForExecution(FinishedPreparingActionsDelegate callback)
    {
        _finishedPreparingCallback = callback;
        // The count covers both sides. For example, 2 attacker actions and 3 defender actions give
        // 5, and the callback fires on the fifth report. It is set before any preparation starts,
        // so a helper that reports back at once is still counted against the full total.
        _actionPreparationsWaitingOn = _defenderActionHelpers.Count + _attackerActionHelpers.Count;
        // With no actions at all no preparation reports back, so preparing is finished at once.
        if (_actionPreparationsWaitingOn == 0)
        {
            FinishedPreparingActions();
            return;
        }

        // The last report can arrive synchronously inside these calls and finish preparation
        // before they return.
        PrepareSpecificActionsForExecution(_attackerActionHelpers);

        PrepareSpecificActionsForExecution(_defenderActionHelpers);
    }

    private void PrepareSpecificActionsForExecution(List<ActionExecutingHelper> actionHelpers)
    {
        // Loops over a copy. If the last report arrives during this loop, FinishedPreparingActions
        // appends nested helpers to the list being prepared, and a copy keeps that from breaking
        // the enumeration.
        List<ActionExecutingHelper> helpers = new List<ActionExecutingHelper>(actionHelpers);
        foreach (ActionExecutingHelper helper in helpers)
        {
            helper.PrepareForExecute(ActionFinishedPreparingtoExecute);
        }
    }

    private void ActionFinishedPreparingtoExecute()
    {
        _actionPreparationsWaitingOn--;

        if(_actionPreparationsWaitingOn <= 0)
        {
            FinishedPreparingActions();
        }
    }

    private void FinishedPreparingActions()
    {
        // Nested helpers are added after preparation has finished, so they are not prepared here.
        // Because they join the side lists, later execution phases pick them up.
        ManageNestedActions(_attackerActionHelpers);
        ManageNestedActions(_defenderActionHelpers);
        _finishedPreparingCallback();
    }

    private void ManageNestedActions(List<ActionExecutingHelper> actionHelpers)
    {
        // Only the helpers present before this call are asked for nested actions, so nested
        // helpers added here are not expanded again.
        List<ActionExecutingHelper> helpers = new List<ActionExecutingHelper>(actionHelpers);
        foreach (ActionExecutingHelper helper in helpers)
        {
            actionHelpers.AddRange(helper.GetNestedActions());
        }
    }

    public void ExecuteFirstStrikeActions(FinishedExecutingActions callback)
    {
        // Called once the attackers' first-strike phase ends.
        _finishedExecutingActionsCallback = callback;

        ExecuteDefendersFirstStrikeActions();
    }

    private void ExecuteDefendersFirstStrikeActions()
    {
        // Actions are dropped from the side lists before each phase's snapshot, so an owner who
        // died or lost its turn in an earlier phase does not act in a later one.
        RemoveInvalidActions();
        _actionsExecuting = new List<ActionExecutingHelper>(_defenderActionHelpers);


        _actionsExecuting.RemoveAll(helper => !helper.Action.IsFirstStrike());

        // The attackers' phase runs only when the executor reports the defenders' phase done.
        ExecuteActions(ExecuteAttackerFirstStrikeActions);
    }

    private void ExecuteAttackerFirstStrikeActions()
    {
        RemoveInvalidActions();
        _actionsExecuting = new List<ActionExecutingHelper>(_attackerActionHelpers);

        _actionsExecuting.RemoveAll(helper => !helper.Action.IsFirstStrike());

        // The first-strike attacker flag is passed to the executor only for this phase.
        ExecuteActions(ActionsFinishedExecuting, false, true);
    }

    public void RemoveInvalidActions()
    {
        // Removal is permanent for this runner, so an action removed here never comes back in a
        // later phase.
        _attackerActionHelpers.RemoveAll(helper => !helper.Action.Owner.CanActThisTurn);
        _defenderActionHelpers.RemoveAll(helper => !helper.Action.Owner.CanActThisTurn);
        RemoveDeadCharacterActions();
    }

    public void RemoveDeadCharacterActions()
    {
        _attackerActionHelpers.RemoveAll(helper => helper.Action.Owner.IsDead);
        _defenderActionHelpers.RemoveAll(helper => helper.Action.Owner.IsDead);
    }

    public void ExecuteNormalActions(FinishedExecutingActions callback)
    {
        _finishedExecutingActionsCallback = callback;
        WorldEventsManager.CallDefendersAttackingEvent();

        // The defenders-attacking event fires first, and the defenders act one second later.
        Delayer.DelayAction(ExecuteDefenderActions, 1.0f);
    }

    private void ExecuteDefenderActions()
    {
        RemoveInvalidActions();
        _actionsExecuting = new List<ActionExecutingHelper>(_defenderActionHelpers);

        // Leaves out first-strike actions, since ExecuteFirstStrikeActions runs those.
        _actionsExecuting.RemoveAll(helper => helper.Action.IsFirstStrike());

        ExecuteActions(ExecuteAttackerActions);
    }

    private void ExecuteAttackerActions()
    {
        // Raised when the defender phase has finished, before the attacker list is filtered.
        WorldEventsManager.CallDefendersFinishedAttackingEvent();
        RemoveInvalidActions();
        _actionsExecuting = new List<ActionExecutingHelper>(_attackerActionHelpers);

        _actionsExecuting.RemoveAll(helper => helper.Action.IsFirstStrike());

        ExecuteActions(ActionsFinishedExecuting, true);
    }

    private void ExecuteActions(ActionExecutor.ActionExecutionCallback callback, bool isStandardAttackerPhase = false, bool isFirstStrikeAttackerPhase = false)
    {
        // A fresh executor is made for each phase, replacing the previous one.
        _actionExecutor = new ActionExecutor();
        if (isStandardAttackerPhase) { _actionExecutor.SetIsStandardAttackerPhase(); }
        if (isFirstStrikeAttackerPhase) { _actionExecutor.SetIsFirstStrikeAttackerPhase(); }
        _actionExecutor.ExecuteActions(_actionsExecuting, callback);
    }

    private void ActionsFinishedExecuting()
    {
        IsComplete = true;
        _finishedExecutingActionsCallback();
    }
}
