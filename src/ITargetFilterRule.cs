/*
 * One rule that maps a list of characters to a filtered list.
 */
using System.Collections.Generic;

public interface ITargetFilterRule {

	List<CombatCharacter> Filter(List<CombatCharacter> characters);
}
