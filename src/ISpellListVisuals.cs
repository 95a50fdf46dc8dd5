/*
 * Spell choice view, filled with available and active spell lists for each of fire, water and
 * earth plus the SpellList, that can show, hide, change the available count and report its x
 * position.
 */
using UnityEngine;
using System.Collections.Generic;
using GameAction;

public interface ISpellListVisuals {

    void SetupOptions(List<IAction> availableFireSpells, 
        List<IAction> availableWaterSpells,
        List<IAction> availableEarthSpells,
        List<IAction> activeFireSpells, 
        List<IAction> activeWaterSpells, 
        List<IAction> activeEarthSpells, 
        SpellList spellList);

    void Hide();
    void Show();

    void ChangeNumberOfAvailableSpells(int spellsAvailable);

    float GetXPosition();
}
