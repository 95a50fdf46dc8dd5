/*
 * Artifact that turns mana gains after a soul is consumed into bonus mana of the same element.
 * Consuming a soul arms handlers on all three mana-change events. The first change of any element
 * disarms all three, feeds its delta into that element's buildup counter, and adds one extra mana
 * for each full _xPerExtraX collected. Buildup remainders stay in the fields across souls.
 */
using UnityEngine;

public class IncreaseManaGenerationEffect : Artifact
{
    int _firePerExtraFire;
    /// <summary>
    /// Leftover gain toward the next bonus fire mana. The earth and water buildup fields work the
    /// same way.
    /// </summary>
    int _fireBuildup;

    int _earthPerExtraEarth;
    int _earthBuildup;

    int _waterPerExtraWater;
    int _waterBuildup;

    ISorcererManaSystem _manaSystem;
    SoulEater _soulEater;

    public IncreaseManaGenerationEffect(int firePerExtraFire, int earthPerExtraEarth, int waterPerExtraWater, 
                                        ISorcererManaSystem manaSystem, SoulEater soulEater, string name, string artName) : base(artName, name)
    {
        _manaSystem = manaSystem;
        _soulEater = soulEater;

        _firePerExtraFire = firePerExtraFire;

        _earthPerExtraEarth = earthPerExtraEarth;

        _waterPerExtraWater = waterPerExtraWater;
    }

    public override void ApplyTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        // Only soul consumption is watched here, and the mana handlers are attached later by
        // SoulConsumed.
        _soulEater.SoulConsumedEvent += SoulConsumed;
    }

    public override void RemoveTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        _soulEater.SoulConsumedEvent -= SoulConsumed;
    }

    /// <summary>
    /// These handlers stay subscribed only until the next mana change of any element, which removes
    /// all three. A soul consumed while they wait does not subscribe them a second time.
    /// </summary>
    private void SoulConsumed()
    {
        EndEvents();
        _manaSystem.FireManaChangedEvent += FireManaChanged;
        _manaSystem.EarthManaChangedEvent += EarthManaChanged;
        _manaSystem.WaterManaChangedEvent += WaterManaChanged;
    }

    private void FireManaChanged(int delta)
    {
        // Disarming before AddFireMana keeps the bonus's own change event from being counted
        // again.
        EndEvents();
        int extraMana = GetExtraMana(delta, ref _fireBuildup, _firePerExtraFire);
        if (extraMana > 0)
        {
            _manaSystem.AddFireMana(extraMana);
        }
    }

    private void EndEvents()
    {
        _manaSystem.FireManaChangedEvent -= FireManaChanged;
        _manaSystem.EarthManaChangedEvent -= EarthManaChanged;
        _manaSystem.WaterManaChangedEvent -= WaterManaChanged;
    }

    /// <summary>
    /// With a ratio of 3 and a buildup of 1, a delta of 5 makes 6, which gives 2 extra mana and
    /// leaves 0. A delta of 2 from 0 gives nothing and leaves 2. A loss, a zero delta or a ratio of
    /// zero or less returns 0 and leaves the buildup unchanged, but the watch has still been spent.
    /// </summary>
    private int GetExtraMana( int delta, ref int buildup, int manaPerExtraMana )
    {
        if ( delta > 0 && manaPerExtraMana > 0 )
        {
            buildup += delta;
            int extraMana = 0;
            while ( buildup >= manaPerExtraMana )
            {
                buildup -= manaPerExtraMana;
                ++extraMana;
            }
            return extraMana;
        }

        return 0;
    }

    private void EarthManaChanged(int delta)
    {
        EndEvents();
        int extraMana = GetExtraMana( delta, ref _earthBuildup, _earthPerExtraEarth );
        if (extraMana > 0 )
        {
            _manaSystem.AddEarthMana(extraMana);
        }
    }

    private void WaterManaChanged(int delta)
    {
        EndEvents();
        int extraMana = GetExtraMana(delta, ref _waterBuildup, _waterPerExtraWater);
        if ( extraMana > 0 )
        {
            _manaSystem.AddWaterMana(extraMana);
        }
    }
}
