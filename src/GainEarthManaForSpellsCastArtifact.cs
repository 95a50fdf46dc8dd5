/// <summary>
/// Artifact that counts actions picked from both the combat and the world card hand, and adds one
/// earth mana each time the count passes _spellsPerEarthMana. ApplyTrait subscribes SpellPicked to
/// both hands, and RemoveTrait removes the same handler from both.
/// </summary>
public class GainEarthManaForSpellsCastArtifact : Artifact
{
    private SorcererManaSystem _manaSystem;
    private int _spellsPerEarthMana;
    /// <summary>
    /// The counter is not reset on apply or remove, so progress carries over.
    /// </summary>
    private int _spellTimer;
    private CardHand _combatCards;
    private CardHand _worldCards;

    public GainEarthManaForSpellsCastArtifact(SorcererManaSystem manaSystem, CardHand combatCards, CardHand worldCards, int spellsPerEarthMana, string name, string artName) : base(artName, name)
    {
        _combatCards = combatCards;
        _worldCards = worldCards;
        _manaSystem = manaSystem;
        _spellsPerEarthMana = spellsPerEarthMana;
    }

    public override void ApplyTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        _combatCards.ActionPickedEvent += SpellPicked;
        _worldCards.ActionPickedEvent += SpellPicked;
    }

    private void SpellPicked(GameAction.IAction spell)
    {
        _spellTimer++;
        // The comparison is strictly greater. With a value of 3, mana comes on the 4th pick, and
        // the reset to 0 then makes every 4th pick after that pay out too.
        if (_spellTimer > _spellsPerEarthMana)
        {
            _spellTimer = 0;
            _manaSystem.AddEarthMana(1);
        }
    }

    public override void RemoveTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        _combatCards.ActionPickedEvent -= SpellPicked;
        _worldCards.ActionPickedEvent -= SpellPicked;
    }
}
