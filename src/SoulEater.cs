/*
 * Tracks the sorcerer's soul count and turns souls into mana, or into damage when a cost exceeds
 * the stock. Its visuals are given GenerateManaHit and CanUse at construction, so the sheet's
 * button spends one soul per press only while souls remain. Every change to Souls goes through the
 * private setter, which refreshes the visuals with the new count and the mana system's current
 * generation rate.
 */
using UnityEngine;
using System;

public class SoulEater
{
    int _souls;

    CombatCharacter _combatant;

    ISoulEaterVisuals _visuals;

    SorcererManaSystem _manaSystem;

    public delegate void SoulConsumedDelegate();
    public event SoulConsumedDelegate SoulConsumedEvent = delegate {};
    public event Action<int> GainedSoulsEvent = delegate {};

    public SoulEater( int startingSouls, MapCharacter character, CombatCharacter combatant, ISoulEaterVisuals visuals, SorcererManaSystem manaSystem, SoulManagementSheet soulManagementSheet )
    {
        _visuals = visuals;
        _visuals.Init( GenerateManaHit, CanUse, soulManagementSheet );
        _combatant = combatant;
        _manaSystem = manaSystem;

        Souls = startingSouls;
    }

    public int Souls
    {
        get
        {
            return _souls;
        }
        private set
        {
            _souls = value;
            _visuals.UpdateSoulQuantity( _souls, _manaSystem.ManaGenerationRate );
        }
    }

    private void GenerateManaHit( Vector3 dooberOrigin )
    {
        SoulConsumedEvent();
        _manaSystem.GenerateSoulConsumedMana( new Vector2( dooberOrigin.x, dooberOrigin.y ) );
        Souls--;
    }

    bool CanUse()
    {
        return Souls > 0;
    }

    /// <summary>
    /// A shortfall becomes damage: with 3 souls, a cost of 5 sets Souls to 0 and deals 2 damage to
    /// the combatant.
    /// </summary>
    public void ConsumeSouls( int amountToConsume )
    {
        int newQuantity = Souls - amountToConsume;
        if( newQuantity < 0 )
        {
            Souls = 0;
            _combatant.Damage( -newQuantity );
        }
        else
        {
            Souls -= amountToConsume;
        }
    }

    public void AddSouls( int souls )
    {
        Souls += souls;

        // Listeners receive the amount added, not the new total.
        GainedSoulsEvent( souls );
    }

    /// <summary>
    /// Souls stays the same; this only pushes the mana system's current generation rate to the
    /// visuals.
    /// </summary>
    public void IncreaseConsumptionRate()
    {
        _visuals.UpdateSoulQuantity( _souls, _manaSystem.ManaGenerationRate );
    }
}
