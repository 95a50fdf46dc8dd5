/*
 * Places evenly spaced axis labels from GraphStats: _xValuesDisplayed + 1 along the bottom edge
 * and _yValuesDisplayed + 1 along the left edge. Each label is instantiated from a TextMesh prefab
 * and parented to this object. Init must be given stats that are already filled in.
 */
using UnityEngine;

public class GraphVisualDetails : MonoBehaviour {

	public TextMesh _xTextMeshPrefab;
	public TextMesh _yTextMeshPrefab;

	GraphStats _graphStats;

	/// <summary>
	/// Label offsets from the axes: x labels sit _numberHeight below the lower-left corner, and y
	/// labels sit _numberWidth to its left.
	/// </summary>
	public float _numberWidth = 1f;
	public float _numberHeight = 1f;

	public int _xValuesDisplayed = 10;
	public int _yValuesDisplayed = 10;


	public void Init( GraphStats graphStats) {
		_graphStats = graphStats;

		// Both ends are included, so 10 gives 11 labels at fractions 0, 0.1, up to 1.
		for(int index = 0; index < (_xValuesDisplayed + 1); index++) {
			DisplayXValue( index );
		}
		
		for(int index = 0; index < (_yValuesDisplayed + 1); index++) {
			DisplayYValue( index );
		}

	}

	void DisplayXValue( int index ) {
		float xNormalized = (float)(index) / (float)( _xValuesDisplayed );
		float xInMapCoordinates = xNormalized * ( _graphStats._upperRightCorner.position.x - _graphStats._lowerLeftCorner.position.x ) + _graphStats._lowerLeftCorner.position.x;

		// The last label snaps exactly onto the upper-right corner.
		if (index == _xValuesDisplayed) {
			xInMapCoordinates = _graphStats._upperRightCorner.position.x;
		}

		Vector3 position = new Vector3( xInMapCoordinates, _graphStats._lowerLeftCorner.position.y - _numberHeight, transform.position.z );
		TextMesh mesh = ( Instantiate( _xTextMeshPrefab.gameObject, position, Quaternion.identity ) as GameObject ).GetComponent<TextMesh>();
		mesh.transform.parent = transform;

		// X labels show the value plus one. With min 0 and max 999, index 5 gives (int)(0.5 * 999
		// + 0 + 1) = 500, and the end label reads 1000.
		if (index == _xValuesDisplayed) {
			mesh.text = ( _graphStats._maxXValue + 1 ).ToString();
		} else {
			mesh.text = ( (int)( xNormalized * ( _graphStats._maxXValue - _graphStats._minXValue ) + _graphStats._minXValue + 1.0f ) ).ToString();
		}
	}

	void DisplayYValue( int index ) {
		float yNormalized = (float)(index) / (float)( _yValuesDisplayed );
		float yInMapCoordinates = yNormalized * ( _graphStats._upperRightCorner.position.y - _graphStats._lowerLeftCorner.position.y ) + _graphStats._lowerLeftCorner.position.y;

		if (index == _yValuesDisplayed) {
			yInMapCoordinates = _graphStats._upperRightCorner.position.y;
		}

		Vector3 position = new Vector3( _graphStats._lowerLeftCorner.position.x - _numberWidth, yInMapCoordinates, transform.position.z );
		TextMesh mesh = ( Instantiate( _yTextMeshPrefab.gameObject, position, Quaternion.identity ) as GameObject ).GetComponent<TextMesh>();
		mesh.transform.parent = transform;

		if (index == _yValuesDisplayed) {
			mesh.text = _graphStats._maxYValue.ToString();
		} else {
			// No offset on y; with min 3 and max 23, index 5 of 10 gives (int)(0.5 * 20 + 3) = 13,
			// and the cast truncates.
			mesh.text = ( (int)( yNormalized * ( _graphStats._maxYValue - _graphStats._minYValue ) + _graphStats._minYValue ) ).ToString();
		}
	}
}
