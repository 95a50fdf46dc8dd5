/*
 * Turns the ally and enemy lists into one list of target choices.
 */
using System.Collections.Generic;

public interface ITargetFilter {

	List<CombatCharacter> FilterTargetChoices(List<CombatCharacter> allies, List<CombatCharacter> enemies);
}
