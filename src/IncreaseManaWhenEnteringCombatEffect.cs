/// <summary>
/// Artifact that adds fixed fire, earth and water mana each time the owner's formation starts
/// combat.
/// </summary>
public class IncreaseManaWhenEnteringCombatEffect : Artifact
{
    int _fireMana;
    int _earthMana;
    int _waterMana;

    ISorcererManaSystem _manaSystem;

    public IncreaseManaWhenEnteringCombatEffect(ISorcererManaSystem manaSystem, int fireMana, int earthMana, int waterMana, string name, string artName) : base(artName, name)
    {
        _fireMana = fireMana;
        _earthMana = earthMana;
        _waterMana = waterMana;

        _manaSystem = manaSystem;
    }

    public override void ApplyTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        mapCharacter.Formation.CombatStartedEvent += EnteredCombat;
    }

    public override void RemoveTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        // It unsubscribes from the formation mapCharacter has now, so it needs the same map
        // character and formation that ApplyTrait used.
        mapCharacter.Formation.CombatStartedEvent -= EnteredCombat;
    }

    /// <summary>
    /// All three adds run even when an amount is zero, and the formation argument is not used.
    /// </summary>
    private void EnteredCombat(CombatFormation duh)
    {
        _manaSystem.AddFireMana(_fireMana);
        _manaSystem.AddEarthMana(_earthMana);
        _manaSystem.AddWaterMana(_waterMana);
    }
}
