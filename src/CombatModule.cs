/*
 * Runs turns between two formations. It works on the formations' own Characters lists, so every
 * removal or reinforcement made here also changes the formations. RunTurn starts each character's
 * turn and asks every character for an action. ActionPicked counts the replies down; once all have
 * replied, an ActionRunner prepares the actions, runs first strikes, the dead are cleared, and
 * normal actions run. FinishThisTurn clears the dead, ends each character's turn and raises the
 * static turn-end event used for reinforcements; CleanupCombat ends the combat for both formations
 * and all characters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CombatModule: ICombatModule
{
    public delegate void CombatTurnEndDelegate();
    /// <summary>
    /// The event is static, so formations subscribe without holding a reference to a module, and
    /// every subscriber hears every module's turn end.
    /// </summary>
    public static event CombatTurnEndDelegate CombatTurnEndEvent = () => {};

    public CombatModule(CombatFormation attackers, CombatFormation defenders, ICombatVisuals visuals)
    {
        _attackFormation = attackers;
        _defenseFormation = defenders;

        // These are the formations' own list objects, not copies, so adds and removals here show
        // up in CombatFormation.Characters.
        _attackers = attackers.Characters;
        _defenders = defenders.Characters;
        
        foreach(CombatCharacter defender in _defenders)
        {
            defender.SetupAsDefender(visuals);
        }

        foreach(CombatCharacter attacker in _attackers)
        {
            attacker.SetupAsAttacker(visuals);
        }

        TurnsRun = 0;
        Visuals = visuals;
        Visuals.BeginCombat();
        Visuals.SetCombatState(string.Empty);

        // Defenders enter combat before attackers, in the same order as the setup loops above.
        defenders.EnteredCombat(this, false, attackers);
        attackers.EnteredCombat(this, true, defenders);
    }

    public ICombatVisuals Visuals
    {
        get;
        private set;
    }

    public int TurnsRun
    {
        get;
        private set;
    }

    /// <summary>
    /// After the newcomer is added, every attacker re-checks its front-row allies, since the
    /// newcomer can change the answer for the others too.
    /// </summary>
    public void AddAttacker(CombatCharacter attacker)
    {
        attacker.SetupAsAttacker(Visuals);
        _attackers.Add(attacker);

        foreach(CombatCharacter character in _attackers)
        {
            character.CheckIfWeHaveFrontRowAllies(_attackers);
        }

        Visuals.SetCombatState("Reinforcements");
    }

    public void Update()
    {

    }

    public void AddDefender(CombatCharacter defender)
    {
        defender.SetupAsDefender(Visuals);
        _defenders.Add(defender);

        foreach(CombatCharacter character in _defenders)
        {
            character.CheckIfWeHaveFrontRowAllies(_defenders);
        }

        Visuals.SetCombatState("Reinforcements");
    }

    public void RunTurn()
    {
        // No further turn starts once either side has no living characters.
        if(IsFinished)
        {
            return;
        }

        foreach(CombatCharacter attacker in _attackers)
        {
            attacker.BeginTurn();
        }

        foreach(CombatCharacter defender in _defenders)
        {
            defender.BeginTurn();
        }
        
        TurnsRun++;
        // The counter is set before any picking starts, so replies arriving during the loops count
        // against the full total. For example, with 3 attackers and 2 defenders, the fifth reply
        // triggers AllActionsPicked.
        _actionPicksWaitingOn = _attackers.Count + _defenders.Count;
        _attackerActions.Clear();
        _defenderActions.Clear();
        _characterToActiveAction.Clear();

        // Defenders are asked to pick before attackers.
        PickActionsForCharacters(_defenders, _attackers);
        PickActionsForCharacters(_attackers, _defenders);
    }

    /// <summary>
    /// Picks come back through the ActionPicked callback, not through the returned list.
    /// </summary>
    List<ICombatAction> PickActionsForCharacters(List<CombatCharacter> characters, List<CombatCharacter> enemies)
    {
        List<ICombatAction> actions = new List<ICombatAction>();
        foreach(CombatCharacter character in characters)
        {
            character.BeginPickingAction(characters, enemies, new CombatCharacter.CombatActionPicked(ActionPicked));
        }

        return actions;
    }

    void ActionPicked(ICombatAction action, CombatCharacter actionOwner)
    {
        // A null action still counts as a reply, so a character that passes does not hold up the
        // turn.
        _actionPicksWaitingOn--;

        if(action != null)
        {
            AddAction(action, actionOwner);
        }

        if(_actionPicksWaitingOn <= 0)
        {
            AllActionsPicked();
        }
    }

    void AddAction(ICombatAction action, CombatCharacter actionOwner)
    {
        // The owner is looked up among defenders first. An owner in neither list is left out of
        // both side lists but is still recorded in the per-character map.
        if(_defenders.Contains(actionOwner))
        {
            _defenderActions.Add(action);
        }
        else if(_attackers.Contains(actionOwner))
        {
            _attackerActions.Add(action);
        }

        if(!_characterToActiveAction.ContainsKey(actionOwner))
        {
            _characterToActiveAction.Add(actionOwner, new List<ICombatAction>());
        }

        _characterToActiveAction[actionOwner].Add(action);
    }

    void AllActionsPicked()
    {
        // This flag keeps IsRunningTurn true from the end of picking until FinishedNormalActions.
        _isExecutingActions = true;
        _actionRunner = new ActionRunner(_attackerActions, _defenderActions, _attackers, _defenders);
        _actionRunner.PrepareActionsForExecution(new ActionRunner.FinishedPreparingActionsDelegate(FinishPreparingActions));
    }

    float _timeTillExecution = 1.5f;
    void FinishPreparingActions()
    {
        Visuals.SetCombatState("First Strike");
        _actionRunner.ExecuteFirstStrikeActions(new ActionRunner.FinishedExecutingActions(FinishedFirstStrikeActions));
    }

    void FinishedFirstStrikeActions()
    {
        // Characters killed by first strikes are removed, and the runner is handed the trimmed
        // lists before the normal round runs.
        ClearDeadCharacters(_attackers);
        ClearDeadCharacters(_defenders);
        Visuals.SetCombatState("Combat Round");
        _actionRunner.UpdateCombatants(_attackers, _defenders);
        _actionRunner.ExecuteNormalActions(new ActionRunner.FinishedExecutingActions(FinishedNormalActions));
    }

    void FinishedNormalActions()
    {
        // Once this is false and no picks are pending, IsRunningTurn reports that the turn's
        // actions are done.
        _isExecutingActions = false;
    }
    
    int _actionPicksWaitingOn = 0;
    ActionRunner _actionRunner;
    bool _isExecutingActions = false;
    public void FinishThisTurn()
    {  
        // The dead are cleared before the turn-end event, so reinforcements join lists that hold
        // only survivors.
        ClearDeadCharacters(_attackers);
        ClearDeadCharacters(_defenders);

        foreach(CombatCharacter attacker in _attackers)
        {
            attacker.CombatTurnEnded();
        }

        foreach(CombatCharacter defender in _defenders)
        {
            defender.CombatTurnEnded();
        }
        Visuals.SetCombatState(string.Empty);

        CombatTurnEndEvent();
    }

    void ClearDeadCharacters(List<CombatCharacter> characters)
    {
        // Remove is called on each dead character before it is dropped. Because the lists are
        // shared, the character also leaves its formation's Characters.
        characters.RemoveAll(character => {
            if(character.IsDead)
            {
                character.Remove();
                return true;
            }
            return false;
        });
    }

    public bool IsFinished
    {
       get
       {
           // The combat is finished as soon as either side has no living character; a side with no
           // characters at all counts as finished.
           return IsGroupFinished(_attackers) || IsGroupFinished(_defenders);
       }
    }

    bool IsGroupFinished(List<CombatCharacter> characters)
    {
        foreach(CombatCharacter character in characters)
        {
            if(!character.IsDead)
            {
                return false;
            }
        }

        return true;
    }

    public bool IsRunningTurn
    {
        get
        {
            return _actionPicksWaitingOn > 0 || _isExecutingActions;
        }
    }

    /// <summary>
    /// The formations finish first, which unsubscribes them from the turn-end event. Then every
    /// remaining character is told combat ended, and finally the dead are removed.
    /// </summary>
    public void CleanupCombat()
    {
        _attackFormation.FinishedCombat();
        _defenseFormation.FinishedCombat();

        _attackers.ForEach((CombatCharacter character) => character.CombatEnded());
        _defenders.ForEach((CombatCharacter character) => character.CombatEnded());
        ClearDeadCharacters(_attackers);
        ClearDeadCharacters(_defenders);
    }
    

    private CombatFormation _attackFormation;
    private CombatFormation _defenseFormation;
    private List<CombatCharacter> _attackers = new List<CombatCharacter>();
    private List<CombatCharacter> _defenders = new List<CombatCharacter>();
    private List<ICombatAction> _attackerActions = new List<ICombatAction>();
    private List<ICombatAction> _defenderActions = new List<ICombatAction>();
    private Dictionary<CombatCharacter, List<ICombatAction>> _characterToActiveAction = new Dictionary<CombatCharacter, List<ICombatAction>>();
    
    private float _executeTimer;
}
