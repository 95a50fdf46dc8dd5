using System.Collections.Generic;

/// <summary>
/// Keeps the characters standing in the back row (ranged fighters behind a melee ally).
/// </summary>
public class TargetFilterBackRowRule : ITargetFilterRule
{
	public List<CombatCharacter> Filter(List<CombatCharacter> characters)
	{
		return characters.FindAll(character => character.InBackRow);
	}
}
