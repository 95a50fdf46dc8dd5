/*
 * Implements the notoriety visuals interface around the sorcerer UI manager that NotorietyManager
 * receives.
 */
using UnityEngine;

public class NotorietyVisuals : INotorietyVisuals
{
	private CombatEncounterData.EncounterDifficulty _notoriety;
	private SorcererUIManager _uiManager;

	public NotorietyVisuals(SorcererUIManager uiManager) {
		_uiManager = uiManager;
	}

	public void UpdateNotoriety(CombatEncounterData.EncounterDifficulty notoriety) {
	}
}
