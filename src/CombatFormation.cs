/*
 * Holds one side's roster and reports its lifecycle through events. Characters are added up to
 * MaxArmySize, and each gets a one-shot death handler that raises ParticipantKilledEvent.
 * Reinforcements wait in a separate list until a combat turn ends after EnteredCombat has stored
 * the CombatModule and this side's role; then all of them go into the module together.
 * FinishedCombat must follow EnteredCombat so the static turn-end subscription is dropped.
 */
using System;
using System.Collections.Generic;

public class CombatFormation
{    
    public CombatFormation ()
    {
        Characters = new List<CombatCharacter>();
        // The default cap is 50. At 50 characters, a 51st AddCharacter call returns without adding
        // the character or raising any event.
        MaxArmySize = 50;
    }

    public List<CombatCharacter> Characters
    {
        get;
        set;
    }
    
    public int MaxArmySize
    {
        get;
        set;
    }

    public CombatFormation Opponents
    {
        get
        {
            return _opponents;
        }
    }

    public void AddCharacter(CombatCharacter character)
    {
        // Only this path checks the cap; AddReinforcementCharacter does not.
        if(Characters.Count >= MaxArmySize)
            return;

        Characters.Add(character);
        character.AddedToFormation(this);
        CharacterAddedToFormationEvent(character);

        // The variable is declared as null first so the lambda can refer to itself and
        // unsubscribe. The handler therefore reports at most one kill per AddCharacter call.
        CombatCharacter.DiedDelegate died = null;
        died = () => {
            ParticipantKilledEvent(character);
            character.DiedEvent -= died;
        };

        character.DiedEvent += died;
    }

    void CharacterDied(CombatCharacter character)
    {

    }
    public void RemoveCharacter(CombatCharacter character)
    {
        Characters.Remove(character);
        // The event is raised even when the character was not in the list, because the result of
        // Remove is not checked.
        CharacterRemovedFromFormationEvent(character);
    }

    private List<CombatCharacter> _reinforcements = new List<CombatCharacter>();
    public void AddReinforcementCharacter(CombatCharacter character)
    {
        _reinforcements.Add(character);
        character.AddedToFormation(this);
        CharacterAddedToFormationEvent(character);

        // Clearing the flag makes the next turn end bring in the queue, even if this formation has
        // already reinforced during the current combat.
        _hasReinforced = false;
    }

    /// <summary>
    /// This needs EnteredCombat to have run first, since that is where _combatModule and
    /// _isAttacker are set.
    /// </summary>
    public void AddCharacterToCombat(CombatCharacter character)
    {
        if(_isAttacker)
           _combatModule.AddAttacker(character);
        else
            _combatModule.AddDefender(character);
    }
    

    /// <summary>
    /// An empty formation counts as finished, because the loop never returns false.
    /// </summary>
    public bool IsFinished()
    {
        foreach(CombatCharacter character in Characters)
        {
            if(!character.IsDead)
            {
                return false;
            }
        }

        return true;
    }

    public delegate void CharacterAddedToFormationDelegate(CombatCharacter added);
    /// <summary>
    /// Every event starts with an empty handler, so each can be raised without a null check.
    /// </summary>
    public event CharacterAddedToFormationDelegate CharacterAddedToFormationEvent = (CombatCharacter a) => {};

    public delegate void FormationKilledDelegate();
    public event FormationKilledDelegate FormationKilledEvent = () => {};

    public delegate void CombatStartedDelegate(CombatFormation opponents);
    public event CombatStartedDelegate CombatStartedEvent = (CombatFormation a) => {};

    public delegate void CombatEndedDelegate();
    public event CombatEndedDelegate CombatEndedEvent = () => {};

    public delegate void ParticipantKilledDelegate(CombatCharacter participant);
    public event ParticipantKilledDelegate ParticipantKilledEvent = (CombatCharacter a) => {};

    public event Action<CombatCharacter> CharacterRemovedFromFormationEvent = (CombatCharacter a) => {};

    private CombatModule _combatModule;
    private bool _hasReinforced;

    private bool _isAttacker;
    public void EnteredCombat(CombatModule module, bool isAttacker, CombatFormation opponents)
    {
        // The flag is reset so that reinforcements queued before combat arrive at the end of the
        // first turn.
        _hasReinforced = false;
        _combatModule = module;
        // Subscribes to a static event until FinishedCombat, so only this combat's turn ends
        // reach the formation.
        CombatModule.CombatTurnEndEvent += CombatTurnEnded;
        _isAttacker = isAttacker;
        _opponents = opponents;
        CombatStartedEvent(opponents);
    }

    void CombatTurnEnded()
    {
        if(!_hasReinforced)
        {
            Reinforce();
        }
    }

    /// <summary>
    /// The list is emptied afterwards, so a later reinforcement brings in only itself.
    /// </summary>
    void Reinforce()
    {
        foreach(CombatCharacter character in _reinforcements)
        {
            AddCharacterToCombat(character);
        }
        _reinforcements.Clear();

        _hasReinforced = true;
    }

    public void FinishedCombat()
    {
        // Removing the handler stops this formation from reacting to turn ends after its combat is
        // over.
        CombatModule.CombatTurnEndEvent -= CombatTurnEnded;
        CombatEndedEvent();
    }

    public void Killed()
    {
        FormationKilledEvent();
    }

    /// <summary>
    /// Characters is the same list that CombatModule prunes, so dead characters still count until
    /// the module removes them. For example, two Skeletons and one SkeletonMage give 2 for
    /// Skeleton.
    /// </summary>
    public int GetNumParticipantsOfType(CombatFactory.CombatCharacterType type)
    {
        int numParticipants = 0;
        foreach(CombatCharacter participant in Characters)
        {
            if(participant.Name == type.ToString())
            {
                numParticipants++;
            }
        }
        return numParticipants;
    }

    private CombatFormation _opponents;
}
