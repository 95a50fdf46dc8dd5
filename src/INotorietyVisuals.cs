/*
 * Displays a notoriety level expressed as an EncounterDifficulty value.
 */
using UnityEngine;

public interface INotorietyVisuals {
	void UpdateNotoriety(CombatEncounterData.EncounterDifficulty notoriety);
}
