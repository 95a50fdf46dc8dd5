/*
 * Test harness: builds a graph from the inspector points, or from two random walks drawn in red
 * and blue, and titles it "Notoriety".
 */
using UnityEngine;
using System.Collections.Generic;

public class GraphLineTest : MonoBehaviour {

	public List<GraphPoint> _graphPoints;

	public bool _randomGraph;

	GraphSetup _graphSetup;

	// Use this for initialization
	void Start () {
		_graphSetup = GraphFactory.CreateGraph();
		if (_randomGraph) {
			RandomizeGraphPoints();
			_graphSetup.AddLine(_graphPoints, Color.red);
			// RandomizeGraphPoints assigns a new list, so the red line keeps the earlier list it
			// was given.
			RandomizeGraphPoints();
			_graphSetup.AddLine(_graphPoints, Color.blue);
		} else {
			_graphSetup.AddLine(_graphPoints, Color.black);
		}
		_graphSetup.FinishedAddingLines( "Notoriety" );
	}


	void RandomizeGraphPoints() {
		_graphPoints = new List<GraphPoint>();
		int lastY = 5;
		for(int i = 0; i < 1000; ++i) {
			GraphPoint gp = new GraphPoint();
			gp._x = i;
			// Each step moves y by -2 to +4, since the int Range excludes 5, so the walk starting
			// at 5 drifts upward.
			gp._y = lastY + Random.Range(-2, 5);
			lastY = gp._y;

			_graphPoints.Add( gp );
		}
	}
}
