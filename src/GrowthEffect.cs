// Effect that makes the character grow: more strength and more health (max HP and HP alike)
// will continue until the duration has passed, then the character shrinks back
public class GrowthEffect
{
	private int _healthIncrease;
	private int _duration;

	private CombatCharacter _character;

	public GrowthEffect(CombatCharacter character, int strengthIncrease, int healthIncrease, int duration)
	{
		_character = character;
		_healthIncrease = healthIncrease;
		_duration = duration;

		new StrengthEffect(character, strengthIncrease, duration);
		character.UpdateMaxHP(character.MaxHP + healthIncrease);
		character.Heal(healthIncrease);
		character.BeginTurnEvent += BeginTurn;
	}

	/// <summary>
	/// Shrinking lowers max HP again, and HP with it only where HP is above the new maximum.
	/// </summary>
	private void BeginTurn()
	{
		_duration--;
		if (_duration <= 0)
		{
			_character.BeginTurnEvent -= BeginTurn;
			_character.UpdateMaxHP(_character.MaxHP - _healthIncrease);
		}
	}
}
