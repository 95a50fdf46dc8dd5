using System.Collections.Generic;

/// <summary>
/// Leaves out the one character given (Adrenaline lets the sorcerer rally any ally but itself).
/// </summary>
public class TargetFilterSpecifiedCharacterRule : ITargetFilterRule
{
	private CombatCharacter _character;

	public TargetFilterSpecifiedCharacterRule(CombatCharacter character)
	{
		_character = character;
	}

	public List<CombatCharacter> Filter(List<CombatCharacter> characters)
	{
		return characters.FindAll(character => character != _character);
	}
}
