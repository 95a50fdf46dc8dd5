/*
 * Teleport spell: casting only opens the location picker, and the cost is paid when a square is
 * picked. The player character then teleports to the first picked square, its turn ends and the
 * animation plays there. Cancelling does nothing and costs nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class StepSpell : WorldSpell {
	private PlayerCharacter _pc;
	private IWorldScriptLocationPicker _locationPicker;
	private IWorldSpellAnimation _animation;

	public StepSpell(string name, IActionPurchaser actionPurchaser, PlayerCharacter pc, IWorldScriptLocationPicker locationPicker, IWorldSpellAnimation animation) : base(name, actionPurchaser) {
		_pc = pc;
		_locationPicker = locationPicker;
		_animation = animation;
	}

	public override void CastSpell () {
		_locationPicker.PickLocations (LocationPicked, Cancelled);
	}

	private void LocationPicked(List<Vector2> locations){
		base.CastSpell ();
		_pc.Teleport (locations[0]);
		_pc.EndTurn ();
		_animation.BeginAnimation (locations [0], delegate() {});
	}

	private void Cancelled(){
		
	}
}
