/*
 * Spot filter that scans the square box of _distance around the player character and keeps squares
 * that pass the bounds check and whose grid box has an occupant. With distance 2 the box is 5 by
 * 5, so at most 25 squares are returned, and the centre square is not skipped.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpotsContainingMapCharacters : ISpotFilter {
	int _distance;
	int _gridWidth;
	int _gridHeight;

	public SpotsContainingMapCharacters(int distance, int gridWidth, int gridHeight){
		_distance = distance;
		_gridWidth = gridWidth;
		_gridHeight = gridHeight;
	}
	
	public List<Vector2> FindAppropriateLocations (PlayerCharacter pc){
		List<Vector2> answer = new List<Vector2> ();
		for (int i = (int)(pc.GraphPosition.x) - _distance; i < (int)(pc.GraphPosition.x) + _distance + 1; i++) {
			for (int j = (int)(pc.GraphPosition.y) - _distance; j < (int)(pc.GraphPosition.y) + _distance + 1; j++) {
				if (i > 0 && i < _gridWidth && j > 0 && j < _gridHeight && Grid.GetGridBoxAtGridPosition(i,j).Occupant != null) {
					answer.Add(new Vector2(i,j));
				}
			}
		}
		return answer;
	}
}
