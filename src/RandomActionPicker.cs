using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// AI picker: chooses one of the usable actions at random instead of the first one.
/// </summary>
public class RandomActionPicker : ActionPicker {

	protected override void PickFromReasonableActions(List<ICombatAction> reasonableActions, List<CombatCharacter> allies, List<CombatCharacter> enemies){
		if (reasonableActions.Count > 0) {
			_pickedCallback (reasonableActions[Random.Range (0, reasonableActions.Count)]);
		} else {
			_pickedCallback (null);
		}
	}
}
