using System.Collections.Generic;

/// <summary>
/// Keeps the characters that are below their maximum HP.
/// </summary>
public class TargetFilterInjuredRule : ITargetFilterRule
{
	public List<CombatCharacter> Filter(List<CombatCharacter> characters)
	{
		return characters.FindAll(character => character.HP < character.MaxHP);
	}
}
