/*
 * Draws one series of a graph with a LineRenderer. Points are sorted by _x and each is placed in
 * world space between the GraphStats corner transforms, with y scaled against the graph-wide value
 * range.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class GraphLine : MonoBehaviour {

	public LineRenderer _line;

	GraphStats _graphStats;


	public void Init( GraphStats graphStats, List<GraphPoint> graphPoints, Color lineColor ) {
		_graphStats = graphStats;
		_line.SetVertexCount( graphPoints.Count );

		// The sort fixes vertex order only; horizontal placement uses each point's rank, not its
		// _x, so the points are evenly spaced.
		var orderedPoints = graphPoints.OrderBy( point => point._x );

		int index = 0;
		foreach( GraphPoint gp in orderedPoints ) {
			SetupGraphPoint( gp, index, graphPoints.Count );
			index ++;
		}

		_line.gameObject.layer = 8;

		_line.SetColors( lineColor, lineColor );
	}

	void SetupGraphPoint( GraphPoint gp, int index, int numGraphPoints ) {

		// With 5 points, rank 2 gives 2 / 4 = 0.5, halfway between the corners.
		float xNormalized = (float)( index ) / (float)( numGraphPoints - 1 );
		float x = xNormalized * ( _graphStats._upperRightCorner.position.x - _graphStats._lowerLeftCorner.position.x ) + _graphStats._lowerLeftCorner.position.x;

		// Scaled against the min and max over every line in the graph, so all lines share one
		// vertical axis; with min 0 and max 20, a _y of 5 gives 0.25.
		float yNormalized = (float)( gp._y - _graphStats._minYValue ) / (float)( _graphStats._maxYValue - _graphStats._minYValue );
		float y = yNormalized * ( _graphStats._upperRightCorner.position.y - _graphStats._lowerLeftCorner.position.y ) + _graphStats._lowerLeftCorner.position.y;
		
		
		_line.SetPosition( index, new Vector3( x, y, _line.transform.position.z - 5.0f ) );
	}


}
