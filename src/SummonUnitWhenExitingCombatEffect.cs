/*
 * An artifact that, while applied, adds a new combat character of the chosen type to the bearer's
 * formation each time that formation's combat ends. ApplyTrait stores the formation and
 * subscribes. RemoveTrait unsubscribes from that stored formation, so it must follow ApplyTrait.
 */
using UnityEngine;

public class SummonUnitWhenExitingCombatEffect : Artifact
{
    public SummonUnitWhenExitingCombatEffect( CombatFactory.CombatCharacterType toSummon, string name, string artName ) : base(artName,name)
    {
        _toSummon = toSummon;
    }

    ISorcererManaSystem _manaSystem;

    CombatFactory.CombatCharacterType _toSummon;

    public override void ApplyTrait( CombatCharacter combatCharacter, MapCharacter mapCharacter )
    {
        _formationToAddTo = mapCharacter.Formation;
        _formationToAddTo.CombatEndedEvent += ExitedCombat;
    }

    CombatFormation _formationToAddTo;

    void ExitedCombat()
    {
        // The factory is given the enum member's name as a string.
        _formationToAddTo.AddCharacter( CombatFactory.CreateCombatCharacter( _toSummon.ToString() ) );
    }

    public override void RemoveTrait( CombatCharacter combatCharacter, MapCharacter mapCharacter )
    {
        _formationToAddTo.CombatEndedEvent -= ExitedCombat;
    }
}
