/*
 * Base for spells cast on the world map. It registers itself with the world spell picker and
 * checks affordability through its purchaser. On a cast it pays, then raises the executed and
 * finished events in that order, and subclasses that pick a location call this only after a pick.
 */
using UnityEngine;

public class WorldSpell : GameAction.IAction, IWorldSpell {
	private IActionPurchaser _actionPurchaser;
	
	/// <summary>
	/// Both events start with an empty handler, so raising them needs no null check even with no
	/// subscribers.
	/// </summary>
	public event GameAction.ActionExecutedDelegate ActionExecutedEvent = delegate {};
	public event System.Action ActionFinishedExecutingEvent = delegate {};
	
	public WorldSpell(string name, IActionPurchaser actionPurchaser){
		this.Name = name;
		_actionPurchaser = actionPurchaser;
	}
	
	public string Name { get; private set;}
	
	public void MakeActionUseable(CombatCharacter character, IWorldSpellPicker spellPicker, ICombatSpellPicker cSpellPicker){
		ActionActivator.MakeWorldSpellUseable(character, spellPicker, this);
	}
	
	public void MakeActionUseable(CombatCharacter character, IWorldSpellPicker wSpellPicker, ICombatSpellPicker cSpellPicker, Vector3 startPosition){
		ActionActivator.MakeWorldSpellUseable(character, wSpellPicker, this, startPosition);
	}

	public virtual bool CanCastSpell(){
		return _actionPurchaser.CanAfford ();
	}

	public virtual void CastSpell(){
		_actionPurchaser.PurchaseAction ();
		ActionExecutedEvent ();
		ActionFinishedExecutingEvent ();
	}
	
	public string UpdateDescription(string description){
		return description;
	}
}
