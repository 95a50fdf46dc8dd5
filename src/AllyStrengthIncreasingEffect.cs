/// <summary>
/// While its owner lives, raises the Strength of every other character in the owner's formation.
/// </summary>
public class AllyStrengthIncreasingEffect : Artifact 
{
    int _strengthIncrease;
    CombatCharacter _owner;
    CombatFormation _currentFormation;

    public AllyStrengthIncreasingEffect(int strengthIncrease, string name, string artName):
        base(artName, name)
    {
        _strengthIncrease = strengthIncrease;
    }

    public override void ApplyTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        _owner = combatCharacter;
        _owner.AddedToFormationEvent += AddedToFormation;
        _owner.DiedEvent += OwnerDied;
        
        // Covers an owner that is already in a formation when the trait is applied, because
        // AddedToFormationEvent will not fire for it.
        if (_owner.Formation != null) { AddedToFormation(_owner.Formation); }
    }

    private void AddedToFormation(CombatFormation formation)
    {
        // Moving to another formation first takes the bonus back from the one left.
        OwnerDied();
        _currentFormation = formation;
        _currentFormation.CharacterAddedToFormationEvent += NewCharacterAdded;
        foreach(CombatCharacter c in _currentFormation.Characters)
        {
            if (c == _owner) { continue; }
            c.Strength += _strengthIncrease;
        }
    }

    private void NewCharacterAdded(CombatCharacter added)
    {
        // The formation also announces the owner itself joining it.
        if (added == _owner) { return; }
        added.Strength += _strengthIncrease;
    }

    private void OwnerDied()
    {
        // Does nothing if the owner never joined a formation or has already left it.
        if (_currentFormation == null || _currentFormation.Characters == null) { return; }
        _currentFormation.CharacterAddedToFormationEvent -= NewCharacterAdded;
        foreach(CombatCharacter c in _currentFormation.Characters)
        {
            if (c == _owner) { continue; }
            c.Strength -= _strengthIncrease;
        }
        _currentFormation = null;
    }

    public override void RemoveTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        _owner.AddedToFormationEvent -= AddedToFormation;
        _owner.DiedEvent -= OwnerDied;
        // Takes the bonus back as the owner's death does, once and only while it is still given.
        OwnerDied();
    }

}
