using System.Collections.Generic;

/// <summary>
/// Keeps the characters standing in the front row (melee fighters, and ranged ones with no melee
/// ally to stand behind).
/// </summary>
public class TargetFilterFrontRowRule : ITargetFilterRule
{
	public List<CombatCharacter> Filter(List<CombatCharacter> characters)
	{
		return characters.FindAll(character => !character.InBackRow);
	}
}
