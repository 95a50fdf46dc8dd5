/// <summary>
/// Artifact that changes how many spells the spell list makes available. It calls
/// ChangeAvailableSpells when applied and again when removed.
/// </summary>
public class IncreaseSpellListAvailability : Artifact
{
    SpellList _spellList;

    int _availabilityIncrease;

    public IncreaseSpellListAvailability(SpellList spellList, int availabilityIncrease, string name, string artName)
         : base(artName, name)
    {
        _spellList = spellList;
        _availabilityIncrease = availabilityIncrease;
    }

    public override void ApplyTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        // Passes the amount configured at construction.
        _spellList.ChangeAvailableSpells(_availabilityIncrease);
    }

    public override void RemoveTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        _spellList.ChangeAvailableSpells(1);
    }
}
