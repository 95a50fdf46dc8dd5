/*
 * Holds the spell choices for three elements, each split into spells still on offer and spells
 * already gained, and spends spell points to move a chosen spell from one to the other. Setup code
 * fills the lists through the Add methods and then calls FinishSettingUpSpells once, which
 * shuffles each offer list, keeps at most five, and hands all six lists to the visuals. The
 * visuals receive this instance and call AddSpell on it, and every change sends the lists again.
 * SetSpellsTab must be called before AddSpellPoints, which aims its number popup at that tab.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using GameAction;

public class SpellList
{
    List<IAction> _availableFireSpells = new List<IAction>();
    List<IAction> _availableWaterSpells = new List<IAction>();
    List<IAction> _availableEarthSpells = new List<IAction>();

    List<IAction> _activeFireSpells = new List<IAction>();
    List<IAction> _activeWaterSpells = new List<IAction>();
    List<IAction> _activeEarthSpells = new List<IAction>();

    int _spellPoints = 0;

    IWorldSpellPicker _worldSpellPicker;
    ICombatSpellPicker _combatSpellPicker;
    CombatCharacter _combatCharacter;
    ISpellListVisuals _visuals;

    /// <summary>
    /// A public delegate field rather than an event, so outside code can also reassign or invoke
    /// it.
    /// </summary>
    public Action SpellGainedEvent = delegate {};

    Tab _spellsTab;

    public SpellList( IWorldSpellPicker worldSpellPicker, ICombatSpellPicker combatSpellPicker, CombatCharacter combatCharacter, ISpellListVisuals visuals )
    {
        this._worldSpellPicker = worldSpellPicker;
        this._combatSpellPicker = combatSpellPicker;
        this._combatCharacter = combatCharacter;
        this._visuals = visuals;

        FactoryRegistrationManager.RegisterSpellList( this );
    }

    public int SpellPoints { get { return _spellPoints; } }

    public void SetSpellsTab( Tab spellsTab )
    {
        _spellsTab = spellsTab;
    }

    public void AddSpellPoints( int points )
    {
        _spellPoints += points;
        // The popup shows the points added and travels from the origin to the spells tab.
        DooberManager.Instance.CreateNumberDoober( points, new Vector3( 0f, 0f, 0f ), _spellsTab.transform.position, true );
    }

    public void AddAvailableFireSpell( IAction availableSpell )
    {
        _availableFireSpells.Add( availableSpell );
    }

    public void AddAvailableWaterSpell( IAction availableSpell )
    {
        _availableWaterSpells.Add( availableSpell );
    }

    public void AddAvailableEarthSpell( IAction availableSpell )
    {
        _availableEarthSpells.Add( availableSpell );
    }

    public void AddActiveFireSpell( IAction activeSpell )
    {
        _activeFireSpells.Add( activeSpell );
    }

    public void AddActiveWaterSpell( IAction activeSpell )
    {
        _activeWaterSpells.Add( activeSpell );
    }

    public void AddActiveEarthSpell( IAction activeSpell )
    {
        _activeEarthSpells.Add( activeSpell );
    }

    public void FinishSettingUpSpells()
    {
        RandomizeSpellList();
        SetupVisuals();
    }

    void RandomizeSpellList()
    {
        Shuffle( ref _availableFireSpells );
        // Take keeps the first five after shuffling; a list with five or fewer keeps every item.
        _availableFireSpells = new List<IAction>( _availableFireSpells.Take(5) );

        Shuffle( ref _availableWaterSpells );
        _availableWaterSpells = new List<IAction>( _availableWaterSpells.Take(5) );

        Shuffle( ref _availableEarthSpells );
        _availableEarthSpells = new List<IAction>( _availableEarthSpells.Take(5) );
    }

    void SetupVisuals()
    {
        // Passing this lets the visuals call AddSpell when a choice is picked.
        _visuals.SetupOptions( _availableFireSpells, _availableWaterSpells, _availableEarthSpells, _activeFireSpells, _activeWaterSpells, _activeEarthSpells, this );
    }

    /// <summary>
    /// Fisher-Yates shuffle. Random.value can return 1, which would give size + 1, so other is
    /// held at size.
    /// </summary>
    static void Shuffle( ref List<IAction> list )
    {
        var size = list.Count;
        // Walks size down from Count-1 to 1, swapping each slot with a random index from 0 to
        // size: for 3 items, slot 2 swaps with one of 0–2, then slot 1 with 0 or 1.
        while (size > 1)
        {
            size--;
            var other = Mathf.Min( (int) (UnityEngine.Random.value * (size + 1)), size );
            var value = list[other];
            list[other] = list[size];
            list[size] = value;
        }
    }

    /// <summary>
    /// Tells the visuals the new count and sends the lists again; the lists themselves are not
    /// trimmed again.
    /// </summary>
    public void ChangeAvailableSpells( int availableSpells )
    {
        _visuals.ChangeNumberOfAvailableSpells( availableSpells );
        SetupVisuals();
    }

    /// <summary>
    /// With no points it plays the error sound and changes nothing. Otherwise it moves the spell,
    /// makes it usable, refreshes the visuals, then spends one point and raises SpellGainedEvent.
    /// </summary>
    public void AddSpell( IAction action, Vector3 startPosition )
    {
        if( _spellPoints <= 0 )
        {
            SFXAudioManager.Instance.PlayError();
            return;
        }

        MoveSpellToActiveList( action );
        action.MakeActionUseable( _combatCharacter, _worldSpellPicker, _combatSpellPicker, startPosition );
        SetupVisuals();
        _spellPoints--;

        SpellGainedEvent();
    }

    /// <summary>
    /// The spell is checked against all three offer lists. One that is in none of them is still
    /// made usable and still costs a point.
    /// </summary>
    void MoveSpellToActiveList( IAction spell )
    {
        AttemptToMoveSpellToNewList( _availableFireSpells, _activeFireSpells, spell );
        AttemptToMoveSpellToNewList( _availableWaterSpells, _activeWaterSpells, spell );
        AttemptToMoveSpellToNewList( _availableEarthSpells, _activeEarthSpells, spell );
    }

    void AttemptToMoveSpellToNewList( List<IAction> fromList, List<IAction> toList, IAction spell )
    {
        if( fromList.Contains( spell ) )
        {
            MoveSpellFromListToList( fromList, toList, spell );
        }
    }

    void MoveSpellFromListToList( List<IAction> fromList, List<IAction> toList, IAction spell )
    {
        // List.Remove drops only the first matching entry.
        fromList.Remove( spell );
        toList.Add( spell );
    }

    public void Hide()
    {
        _visuals.Hide();
    }

    public void Show()
    {
        _visuals.Show();
    }

    public float GetXPosition()
    {
        return _visuals.GetXPosition();
    }
}
