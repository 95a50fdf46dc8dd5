/*
 * Binds one combat action to the ally and enemy lists it runs against, so a scheduler can prepare,
 * run and expand it without holding those lists itself. The lists are held by reference and can be
 * swapped with UpdateCombatants before the next call.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionExecutingHelper {
	private ICombatAction _action;
	private List<CombatCharacter> _allies;
	private List<CombatCharacter> _enemies;
	
	public ActionExecutingHelper(ICombatAction action, List<CombatCharacter> allies, List<CombatCharacter> enemies){
		_action = action;
		_allies = allies;
		_enemies = enemies;
	}

	//Needed for external management of stuff, like animations and such.
	public ICombatAction Action{
		get{ return _action; }
	}

	public void PrepareForExecute(CombatActionSpace.FinishedPreparingToExecute callback){
		_action.PrepareForExecute (_allies, _enemies, callback);
	}

	public void UpdateCombatants(List<CombatCharacter> allies, List<CombatCharacter> enemies){
		_allies = allies;
		_enemies = enemies;
	}

	/// <summary>
	/// Each nested action gets its own helper with the current ally and enemy lists, so a later
	/// UpdateCombatants on this helper does not reach helpers already returned.
	/// </summary>
	public List<ActionExecutingHelper> GetNestedActions(){
		List<ICombatAction> nestedActions = _action.GetNestedActions ();
		List<ActionExecutingHelper> nestedActionExecutors = new List<ActionExecutingHelper> ();
		foreach(ICombatAction nestedAction in nestedActions){
			nestedActionExecutors.Add(new ActionExecutingHelper(nestedAction, _allies, _enemies));
		}
		return nestedActionExecutors;
	}
	
	/// <summary>
	/// The caller's callback fires 0.4 seconds after the action reports it is done, which puts a
	/// pause between consecutive actions.
	/// </summary>
	public void Execute(CombatActionSpace.FinishedExecuting callback){
		_action.Execute (_allies, _enemies, delegate(){
			Delayer.DelayAction(delegate(){
				callback();
			}, .4f);
		});
	}

	public bool IsPlayerAction(){
		return _action.IsPlayerAction ();
	}
}
