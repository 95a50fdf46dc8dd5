/// <summary>
/// World spell that, after the base WorldSpell cast runs, adds fixed amounts of fire, water and
/// earth mana.
/// </summary>
public class ManaGeneratingWorldSpell : WorldSpell
{
    private int _fireGenerated;
    private int _waterGenerated;
    private int _earthGenerated;

	private ISorcererManaSystem _manaSystem;

    /// <summary>
    /// The constructor takes the amounts in the order fire, earth, water, so callers must pass
    /// earth before water.
    /// </summary>
    public ManaGeneratingWorldSpell(IActionPurchaser actionPurchaser, string name, int fireGenerated, int earthGenerated, int waterGenerated, ISorcererManaSystem manaSystem)
                                    : base(name, actionPurchaser)
    {
        _fireGenerated = fireGenerated;
        _waterGenerated = waterGenerated;
        _earthGenerated = earthGenerated;

        _manaSystem = manaSystem;
    }

    public override void CastSpell()
    {
        // The base cast runs before any mana is added.
        base.CastSpell();
        _manaSystem.AddFireMana (_fireGenerated);
        _manaSystem.AddWaterMana (_waterGenerated);
        _manaSystem.AddEarthMana (_earthGenerated);
    }
}
