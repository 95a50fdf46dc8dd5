using UnityEngine;

/// <summary>
/// Keeps this object over its parent's on-screen spot by mapping game-camera screen space into the
/// UI camera.
/// </summary>
public class GameCameraToUICameraMover : MonoBehaviour {

	Camera _uiCamera;

	Camera _gameCamera;

	// Use this for initialization
	void Start () {
		// Requires an object named UICamera in the scene when this starts.
		_uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
		_gameCamera = Camera.main;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 gameWorldPosition = transform.parent.position;

		Vector3 screenPosition = _gameCamera.WorldToScreenPoint( gameWorldPosition );

		transform.position = _uiCamera.ScreenToWorldPoint(screenPosition);

	}
}
