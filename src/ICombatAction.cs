/*
 * Combat action contract built on IAction: an owner and affordability, a two-stage run through
 * PrepareForExecute and Execute, nested actions, an execution delay, flags for ranged, first
 * strike, focus and player ownership, a description and Unpurchase.
 */
using System.Collections.Generic;
using GameAction;

public interface ICombatAction : IAction
{	
	bool CanAfford();
	
	CombatCharacter Owner {get;}
	/// <summary>
	/// Both stages receive the ally and enemy lists and signal that they are done by invoking the
	/// supplied callback instead of returning.
	/// </summary>
	void PrepareForExecute(List<CombatCharacter> allies, List<CombatCharacter> enemies, CombatActionSpace.FinishedPreparingToExecute callback);
	void Execute(List<CombatCharacter> allies, List<CombatCharacter> enemies, CombatActionSpace.FinishedExecuting callback);
	List<ICombatAction> GetNestedActions();
	void DelayActionExecution(float amount);
	void SetOwnerVisuals(ICombatCharacterVisuals visuals);
	
	bool IsRanged();
	bool IsFirstStrike();
	string GetDescription();
	
	void Unpurchase();
	
	void SetRequiresFocus();
	bool RequiresFocus();
	bool IsPlayerAction();
}
