/*
 * Per-character combat display: set up as attacker or defender in a front or back row, positioned,
 * updated with HP, block and strength, shown healing, damage and death, and told when a combat
 * turn or the combat ends.
 */
using UnityEngine;

/// <summary>
/// Parameterless callback signature used by DiedEvent below.
/// </summary>
public delegate void DiedDelegate();

public interface ICombatCharacterVisuals
{
    /// <summary>
    /// Subscribers attach with a DiedDelegate, which takes no arguments.
    /// </summary>
    event DiedDelegate DiedEvent;

	void SetupAsAttacker(CombatCharacter combatCharacter, bool inBackRow, ICombatVisuals combatVisuals);
	void SetupAsDefender(CombatCharacter combatCharacter, bool inBackRow, ICombatVisuals combatVisuals);
	
	Vector3 GetPosition();
	void SetPosition(Vector3 position);
	
	void UpdateHP(int hp, int maxHP);
	void UpdateBlock(int block);
	void UpdateStrength(int strength);
	
	void Heal(int health);
	void HPDamage(int damage);
	void BlockDamage(int damage);
	void Die();
	
	GameObject GetGameObject();

	void CombatEnded();
	void CombatTurnEnded();
}
