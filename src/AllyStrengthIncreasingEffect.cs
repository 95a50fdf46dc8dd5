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
        _currentFormation = formation;
        _currentFormation.CharacterAddedToFormationEvent += NewCharacterAdded;
        foreach(CombatCharacter c in _currentFormation.Characters)
        {
            if (c == _owner) { continue; }
            // Existing allies gain 1 here, while later arrivals and the reversal on death use
            // _strengthIncrease. The amounts match only when _strengthIncrease is 1.
            c.Strength++;
        }
    }

    private void NewCharacterAdded(CombatCharacter added)
    {
        added.Strength += _strengthIncrease;
    }

    private void OwnerDied()
    {
        // Does nothing if the owner never joined a formation.
        if (_currentFormation == null || _currentFormation.Characters == null) { return; }
        foreach(CombatCharacter c in _currentFormation.Characters)
        {
            if (c == _owner) { continue; }
            c.Strength -= _strengthIncrease;
        }
    }

    public override void RemoveTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        _owner.AddedToFormationEvent -= AddedToFormation;
        _owner.DiedEvent -= OwnerDied;
        foreach(CombatCharacter c in _currentFormation.Characters)
        {
            if (c == _owner) { continue; }
            c.Strength--;
        }
    }

}
