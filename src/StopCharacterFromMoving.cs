/*
 * After a square is picked, stops the occupant of that grid box for _duration turns. The caster's
 * turn then ends, the cost is paid, and a multi-turn animation starts with a countdown tied to the
 * caster. Cancelling costs nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class StopCharacterFromMoving : WorldSpell {
	private PlayerCharacter _pc;
	private IWorldScriptLocationPicker _locationPicker;
	private int _duration;
	private MultiTurnWorldSpellAnimation _animation;
	
	public StopCharacterFromMoving(string name, IActionPurchaser actionPurchaser, PlayerCharacter pc, int duration, IWorldScriptLocationPicker locationPicker, MultiTurnWorldSpellAnimation animation) : base(name, actionPurchaser) {
		_pc = pc;
		_locationPicker = locationPicker;
		_duration = duration;
		_animation = animation;
	}
	
	public override void CastSpell () {
		_locationPicker.PickLocations (LocationPicked, Cancelled);
	}

	private void LocationPicked(List<Vector2> locations){
		IGridBox gb = Grid.GetGridBoxAtGridPosition ((int)locations [0].x, (int)locations [0].y);
		MapCharacter mc = gb.Occupant;
		// The effect is not stored here; its handler on the character's TurnEndEvent keeps it
		// alive until it unsubscribes itself.
		new StopWorldMapCharacterEffect (mc, _duration);
		_pc.EndTurn ();
		base.CastSpell ();
		_animation.BeginAnimation (locations [0], delegate() {});
		_animation.PrepareTurnCountdown (_pc, _duration);
	}

	private void Cancelled(){
		
	}
}
