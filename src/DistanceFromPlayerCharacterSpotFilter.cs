using UnityEngine;
using System.Collections.Generic;

public class DistanceFromPlayerCharacterSpotFilter : ISpotFilter {
	int _distance;
	int _gridWidth;
	int _gridHeight;

	public DistanceFromPlayerCharacterSpotFilter(int distance, int gridWidth, int gridHeight){
		_distance = distance;
		_gridWidth = gridWidth;
		_gridHeight = gridHeight;
	}

	/// <summary>
	/// Returns every square within a Chebyshev box of _distance around the character, e.g. distance
	/// 1 at (5,5) gives x and y from 4 to 6, nine squares. Squares off the grid are left out.
	/// </summary>
	public List<Vector2> FindAppropriateLocations (PlayerCharacter pc){
		List<Vector2> answer = new List<Vector2> ();
		for (int i = (int)(pc.GraphPosition.x) - _distance; i < (int)(pc.GraphPosition.x) + _distance + 1; i++) {
			for (int j = (int)(pc.GraphPosition.y) - _distance; j < (int)(pc.GraphPosition.y) + _distance + 1; j++) {
				if (i >= 0 && i < _gridWidth && j >= 0 && j < _gridHeight) {
					answer.Add(new Vector2(i,j));
				}
			}
		}
		return answer;
	}
}
