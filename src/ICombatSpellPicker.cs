/*
 * Receives combat spells, with an optional world start position for each added spell.
 */
using UnityEngine;

public interface ICombatSpellPicker
{
	void AddSpell(ICombatAction newSpell);
	void AddSpell(ICombatAction newSpell, Vector3 startPosition);
}
