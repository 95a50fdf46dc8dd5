/*
 * Keeps the world spells the sorcerer owns and shows them in a card hand as active or inactive
 * cards, depending on whether each can currently be cast. Init must run first: it binds the hand,
 * hides combo cards and the hand, and subscribes to mana, soul, combat-end and formation-change
 * events so that every such change sorts all cards again. Picking a card casts the spell if it is
 * still castable, then sorts the cards again.
 */
using UnityEngine;
using System.Collections.Generic;
using GameAction;

public class WorldSpellPicker : MonoBehaviour, IWorldSpellPicker
{
    private CardHand _worldCardHand;
    List<IWorldSpell> _spells = new List<IWorldSpell>();

    public void Init( CardHand cardHand, ISorcererManaSystem sorcererManaSystem, SoulEater soulEater, CombatFormation formation )
    {
        _worldCardHand = cardHand;
        _worldCardHand.ActionPickedEvent += ActionChosen;
        _worldCardHand.TurnOffComboCards();
        _worldCardHand.MoveOffscreen();

        sorcererManaSystem.EarthManaChangedEvent += CheckSpells;
        sorcererManaSystem.WaterManaChangedEvent += CheckSpells;
        sorcererManaSystem.FireManaChangedEvent += CheckSpells;
        soulEater.GainedSoulsEvent += CheckSpells;
        formation.CombatEndedEvent += UpdateSpells;
        // Formation events carry the changed character, which is ignored; any join or leave sorts
        // all cards again.
        formation.CharacterAddedToFormationEvent += (cc) => UpdateSpells();
        formation.CharacterRemovedFromFormationEvent += (cc) => UpdateSpells();
    }

    public void AddSpell( IWorldSpell newSpell )
    {
        AddSpell( newSpell, Vector3.zero );
    }

    public void AddSpell( IWorldSpell newSpell, Vector3 startPosition )
    {
        _spells.Add( newSpell );

        // Vector3.zero stands for no start position, so a spell meant to start at the origin takes
        // the plain path.
        if( startPosition != Vector3.zero )
        {
            SetupSpell( newSpell, startPosition );
        }
        else
        {
            SetupSpell( newSpell );
        }

        _worldCardHand.FinishAddingCards();
    }

    private void SetupSpell( IWorldSpell spell )
    {
        if( spell.CanCastSpell() )
        {
            _worldCardHand.AddActiveAction( spell );
        }
        else
        {
            _worldCardHand.AddInactiveAction( spell );
        }
    }
    
    private void SetupSpell( IWorldSpell spell, Vector3 startPosition )
    {
        if( spell.CanCastSpell() )
        {
            _worldCardHand.AddActiveAction( spell, startPosition );
        }
        else
        {
            _worldCardHand.AddInactiveAction( spell, startPosition );
        }
    }

    /// <summary>
    /// Adapts the int-carrying mana and soul events; the value is ignored.
    /// </summary>
    void CheckSpells( int value )
    {
        UpdateSpells();
    }

    /// <summary>
    /// Checks every owned spell, not only the one that changed, then finalizes the hand once.
    /// </summary>
    private void UpdateSpells()
    {
        foreach( IWorldSpell spell in _spells )
        {
            SetupSpell( spell );
        }

        _worldCardHand.FinishAddingCards();
    }

    private void ActionChosen( IAction newAction )
    {
        IWorldSpell spell = newAction as IWorldSpell;

        // Castability is checked again at pick time, because mana or souls may have changed since
        // the card was sorted.
        if( spell.CanCastSpell() )
        {
            spell.CastSpell();
        }

        UpdateSpells();
    }
}
