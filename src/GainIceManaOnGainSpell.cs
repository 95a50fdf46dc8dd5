/// <summary>
/// Artifact that adds _iceManaPerSpell mana each time the spell list raises SpellGainedEvent, from
/// ApplyTrait until RemoveTrait.
/// </summary>
public class GainIceManaOnGainSpell : Artifact
{
    private SorcererManaSystem _manaSystem;
    private SpellList _spellList;
    private int _iceManaPerSpell;

    public GainIceManaOnGainSpell(SorcererManaSystem manaSystem, SpellList spellList, int iceManaPerSpell,
        string name, string artName) : base(artName, name)
    {
        _manaSystem = manaSystem;
        _spellList = spellList;
        _iceManaPerSpell = iceManaPerSpell;
    }

    public override void ApplyTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        _spellList.SpellGainedEvent += SpellGained;
    }

    private void SpellGained()
    {
        // Ice mana is credited through the water channel of the mana system.
        _manaSystem.AddWaterMana(_iceManaPerSpell);
    }

    public override void RemoveTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        _spellList.SpellGainedEvent -= SpellGained;
    }
}
