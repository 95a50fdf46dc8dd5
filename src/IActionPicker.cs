/*
 * Contract for choosing a combat action, with hooks for combat start and end, turn end and adding
 * actions.
 */
using System.Collections.Generic;

public interface IActionPicker  {
	
	/// <summary>
	/// The chosen action comes back through the combatAction delegate rather than a return value.
	/// </summary>
	void BeginPickingAction(List<ICombatAction> actions, List<CombatCharacter> allies, List<CombatCharacter> enemies, ActionPickerSpace.CombatActionPicked combatAction, bool requiresRanged, CombatCharacter owner);
	void BeginCombat();
	void EndCombat();
	void EndTurn();
	void AddAction(ICombatAction action);
}
