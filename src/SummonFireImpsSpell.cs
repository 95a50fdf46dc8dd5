/*
 * After a square is picked, pays the cost, creates a fire imp map character and teleports it to
 * the first picked square, then ends the caster's turn and plays the animation there. Nothing
 * happens on cancel, so the cost is paid only after a pick.
 */
using UnityEngine;
using System.Collections.Generic;

public class SummonFireImpsSpell : WorldSpell {
	private PlayerCharacter _pc;
	private IWorldScriptLocationPicker _locationPicker;
	private IWorldSpellAnimation _animation;
	
	public SummonFireImpsSpell(string name, IActionPurchaser actionPurchaser, PlayerCharacter pc, IWorldScriptLocationPicker locationPicker, IWorldSpellAnimation animation) : base(name, actionPurchaser) {
		_pc = pc;
		_locationPicker = locationPicker;
		_animation = animation;
	}
	
	public override void CastSpell () {
		_locationPicker.PickLocations (LocationPicked, Cancelled);
	}

	private void LocationPicked(List<Vector2> locations){
		base.CastSpell ();
		MapCharacter mc = CharacterFactory.CreateFireImp();
		mc.Teleport (locations [0]);
		_pc.EndTurn ();
		_animation.BeginAnimation (locations [0], delegate() {});
	}
	
	private void Cancelled(){
		
	}
}
