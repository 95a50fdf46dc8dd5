/*
 * Lines are collected through AddLine; FinishedAddingLines then computes shared ranges, sets both
 * titles, builds the border, creates one GraphLine per stored line and passes the stats to
 * GraphVisualDetails for axis labels. Every line must be added before FinishedAddingLines, because
 * ranges are taken over all points together and only lines stored by then are drawn.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[RequireComponent(typeof(GraphVisualDetails))]
public class GraphSetup : MonoBehaviour {

	public Transform _lowerLeft;
	public Transform _upperRight;

	public GraphLine _graphLinePrefab;

	public TextMesh _title;
	public TextMesh _yAxisTitle;

	public Border _border;

	public GameObject _scrollImage;

	class LineData {
		public List<GraphPoint> _points;
		public Color _color;

		public LineData(List<GraphPoint> points, Color lineColor) {
			_points = points;
			_color = lineColor;
		}
	}

	List<LineData> _lineData = new List<LineData>();

	GraphStats _graphStats;
	/// <summary>
	/// Points of every line together, so the min and max cover the whole graph rather than one
	/// line.
	/// </summary>
	List<GraphPoint> _allGraphPoints = new List<GraphPoint>();

	public void AddLine(List<GraphPoint> points, Color lineColor ) {
		_lineData.Add( new LineData(points, lineColor) );
		_allGraphPoints.AddRange( points );
	}

	public void FinishedAddingLines( string graphName ) {
		// Must run before the lines are created, since GraphLine.Init reads these stats.
		CreateGraphStats();
		_title.text = graphName;
		_yAxisTitle.text = graphName;

		// Border size comes from the scroll image's scale, truncated to whole numbers.
		_border.CreateBorder((int)_scrollImage.transform.localScale.x, (int)_scrollImage.transform.localScale.y );

		foreach( LineData ld in _lineData ) {
			CreateLineFromLineData( ld );
		}
		GetComponent<GraphVisualDetails>().Init( _graphStats );
	}

	void CreateGraphStats() {
		_graphStats = new GraphStats();
		_graphStats._lowerLeftCorner = _lowerLeft;
		_graphStats._upperRightCorner = _upperRight;

		// Enumerable.Min and Max throw InvalidOperationException on an empty sequence, so at least
		// one point must be added first.
		_graphStats._minYValue = _allGraphPoints.Min( point => point._y );
		_graphStats._maxYValue = _allGraphPoints.Max( point => point._y );
		_graphStats._minXValue = _allGraphPoints.Min( point => point._x );
		_graphStats._maxXValue = _allGraphPoints.Max( point => point._x );


	}
	
	void CreateLineFromLineData( LineData lineData) {
		CreateGraphLine().Init( _graphStats, lineData._points, lineData._color );
	}

	GraphLine CreateGraphLine() {
		GameObject line = Instantiate( _graphLinePrefab.gameObject ) as GameObject;
		// Parented under the graph, so it moves with it and is destroyed with it.
		line.transform.parent = transform;
		
		return line.GetComponent<GraphLine>();
	}

}
