/*
 * Returns a filtered copy of the action list and leaves the input untouched: when ranged is
 * required, non-ranged actions are dropped, and unaffordable actions are dropped in every case.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionFilter {
	public ActionFilter ()
	{
	}

	public static List<ICombatAction> FilterActions(List<ICombatAction> actions, bool requiresRanged){
		List<ICombatAction> answer = new List<ICombatAction> (actions);

		
		if (requiresRanged) {
			answer.RemoveAll(delegate(ICombatAction action) {
				return !action.IsRanged ();
			});
		}
		
		answer.RemoveAll(delegate(ICombatAction action) {
			return !action.CanAfford();
		});
		return answer;
	}
}
