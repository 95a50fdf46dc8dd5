using UnityEngine;

// Effect that reduces damage received by the character by armor amount
// will continue until the duration has passed
public class ArmorEffect
{
	private int _armor;
	private int _duration;

	private CombatCharacter _character;

	/// <summary>
	/// A duration of -1 means permanent: no turn hook, so it never unsubscribes.
	/// </summary>
	public ArmorEffect(CombatCharacter character, int armor, int duration = -1)
	{
		character.ModifyDamageEvent += ModifyDamage;
		_character = character;
		_armor = armor;
		_duration = duration;

		if (duration != -1)
		{
			character.BeginTurnEvent += BeginTurn;
		}
	}

	private void ModifyDamage(ref int damage)
	{
		damage -= _armor;
		// Clamps at zero so armour never heals; e.g. damage 3 with armour 5 becomes 0.
		damage = Mathf.Max(0, damage);
	}

	private void BeginTurn()
	{
		// With duration 1 the armour is removed at the owner's next turn start; zero or other
		// negatives also expire at the first turn.
		_duration--;
		if (_duration <= 0)
		{
			_character.BeginTurnEvent -= BeginTurn;
			_character.ModifyDamageEvent -= ModifyDamage;
		}
	}
}
