/*
 * Graph-wide bounds: corner transforms for world placement and integer min and max over all point
 * values.
 */
using UnityEngine;

public class GraphStats {

	public Transform _lowerLeftCorner;
	public Transform _upperRightCorner;
	
	public int _minYValue;
	public int _maxYValue;
	public int _minXValue;
	public int _maxXValue;
}
