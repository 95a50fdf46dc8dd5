// Effect that changes the character's strength by an amount (negative for poison)
// will continue until the duration has passed
public class StrengthEffect
{
	private int _strengthChange;
	private int _duration;

	private CombatCharacter _character;

	public StrengthEffect(CombatCharacter character, int strengthChange, int duration)
	{
		_character = character;
		_strengthChange = strengthChange;
		_duration = duration;

		character.Strength += strengthChange;
		character.BeginTurnEvent += BeginTurn;
	}

	/// <summary>
	/// Counts down like ArmorEffect: with duration 2 the change holds this turn and the next one.
	/// </summary>
	private void BeginTurn()
	{
		_duration--;
		if (_duration <= 0)
		{
			_character.BeginTurnEvent -= BeginTurn;
			_character.Strength -= _strengthChange;
		}
	}
}
