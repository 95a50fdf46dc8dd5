using UnityEngine;

/// <summary>
/// Stands in for a fighter's visuals until CombatFactory.SetupCharacterVisuals replaces it: shows
/// nothing, but still keeps a position and reports death.
/// </summary>
public class FakeCombatCharacterVisuals : ICombatCharacterVisuals
{
	public event DiedDelegate DiedEvent = delegate {};

	private Vector3 _position;

	public void SetupAsAttacker(CombatCharacter combatCharacter, bool inBackRow, ICombatVisuals combatVisuals) { }
	public void SetupAsDefender(CombatCharacter combatCharacter, bool inBackRow, ICombatVisuals combatVisuals) { }

	public Vector3 GetPosition()
	{
		return _position;
	}

	public void SetPosition(Vector3 position)
	{
		_position = position;
	}

	public void UpdateHP(int hp, int maxHP) { }
	public void UpdateBlock(int block) { }
	public void UpdateStrength(int strength) { }

	public void Heal(int health) { }
	public void HPDamage(int damage) { }
	public void BlockDamage(int damage) { }

	public void Die()
	{
		DiedEvent();
	}

	public GameObject GetGameObject()
	{
		return null;
	}

	public void CombatEnded() { }
	public void CombatTurnEnded() { }
}
