/*
 * Picks a combat action without player input: ActionFilter narrows the offered actions, and the
 * first one left is reported through the stored callback, or null when none remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionPicker : IActionPicker {
	protected ActionPickerSpace.CombatActionPicked _pickedCallback;

	public ActionPicker(){}

	public void BeginPickingAction(List<ICombatAction> actions, List<CombatCharacter> allies, List<CombatCharacter> enemies, ActionPickerSpace.CombatActionPicked combatAction, bool requiresRanged, CombatCharacter owner){
		_pickedCallback = combatAction;
		actions = ActionFilter.FilterActions(actions, requiresRanged);
		PickFromReasonableActions (actions, allies, enemies);
	}

	/// <summary>
	/// Subclasses override this to choose differently; they get only filtered actions and report
	/// their choice through _pickedCallback, with null meaning no action.
	/// </summary>
	protected virtual void PickFromReasonableActions(List<ICombatAction> reasonableActions, List<CombatCharacter> allies, List<CombatCharacter> enemies){
		if (reasonableActions.Count > 0) {
			_pickedCallback (reasonableActions[0]);
		} else {
			_pickedCallback (null);
		}
	}
	
	public void BeginCombat(){}
	public void EndCombat(){}
	public void EndTurn(){}
	public void AddAction(ICombatAction action){}
}
