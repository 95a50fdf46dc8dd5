/*
 * Lets the player choose one map square by mouse. The spot filter supplies candidate squares,
 * squares that are not land are dropped, and the rest are highlighted. A click then either
 * confirms a candidate or cancels, and path display and mouse capture are restored before either
 * callback runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputLocationPicker : IWorldScriptLocationPicker {
	private ISpotFilter _spotFilter;
	private System.Action<List<Vector2>> _callback;
	private System.Action _cancelledCallback;
	private PlayerCharacter _pc;
	private List<Vector2> _possibleSpots;
	private WorldMap _worldMap;
	
	public InputLocationPicker(ISpotFilter spotFilter, PlayerCharacter pc, WorldMap worldMap){
		_spotFilter = spotFilter;
		_pc = pc;
		_worldMap = worldMap;
	}

	public void PickLocations(System.Action<List<Vector2>> callback, System.Action cancelledCallback) {
		_callback = callback;
		_cancelledCallback = cancelledCallback;
		_possibleSpots = _spotFilter.FindAppropriateLocations (_pc);
		// With no land candidates, the cancel callback runs at once and no input is captured.
		_possibleSpots.RemoveAll (delegate (Vector2 position) {
			return !_worldMap.IsLand((int)position.x, (int)position.y);
		});
		if (_possibleSpots.Count > 0) {
			ShowPossibleSpots ();
		}
		else {
			_cancelledCallback();
		}
	}

	private void ShowPossibleSpots(){
		Grid.DontShowPaths ();
		Grid.HighlightSquares (_possibleSpots);
		Grid.GetMouseClicks (LocationPicked);
	}

	private void LocationPicked(Vector2 location){
		Grid.AllowPathsToShow ();
		Grid.ReleaseMouseClicks ();
		List<Vector2> pickedList = new List<Vector2> ();
		pickedList.Add (location);

		// A click outside the highlighted set counts as a cancel rather than a retry.
		if (_possibleSpots.Contains (location)) {
			_callback (pickedList);
		} else {
			_cancelledCallback();
		}
	}
}
