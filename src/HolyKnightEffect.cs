// Effect that restores the holy knight to full health at the start of each of its turns,
// so it has to be brought down within a single turn
public class HolyKnightEffect
{
	private CombatCharacter _character;

	public HolyKnightEffect(CombatCharacter character)
	{
		_character = character;
		character.BeginTurnEvent += BeginTurn;
	}

	private void BeginTurn()
	{
		_character.Heal(_character.MaxHP);
	}
}
