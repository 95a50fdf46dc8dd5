/*
 * Builds a combat text display by instantiating the UI/CombatTextDisplay resource, taking its
 * CombatTextDisplay component and calling Init on it before returning it.
 */
using System;
using UnityEngine;

public class CombatTextDisplayFactory
{
	public CombatTextDisplay CreateCombatTextDisplay(string name, string description, Color textColor)
	{
		GameObject combatText = UnityEngine.Object.Instantiate(Resources.Load("UI/CombatTextDisplay")) as GameObject;
		CombatTextDisplay combatTextDisplay = combatText.GetComponent<CombatTextDisplay>();
		
		combatTextDisplay.Init(name, description, textColor);
		
		return combatTextDisplay;
	}
}
