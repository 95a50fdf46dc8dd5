// Effect that puts the character to sleep: it loses every turn, this one included,
// until it takes damage and wakes up
public class SleepEffect
{
	private CombatCharacter _character;

	public SleepEffect(CombatCharacter character)
	{
		_character = character;
		character.CanActThisTurn = false;
		character.BeginTurnEvent += BeginTurn;
		character.DamagedEvent += Damaged;
	}

	private void BeginTurn()
	{
		_character.CanActThisTurn = false;
	}

	/// <summary>
	/// Woken during the first strikes, it still acts in the normal round of this turn.
	/// </summary>
	private void Damaged(int damage)
	{
		_character.BeginTurnEvent -= BeginTurn;
		_character.DamagedEvent -= Damaged;
		_character.CanActThisTurn = true;
	}
}
