/*
 * Lets static factory code reach prefabs, cameras and a material that are assigned on a scene
 * object. Awake copies the inspector fields into private static fields and hands the highlight
 * material to VisualFactory. The static getters just return those copies, so they yield null until
 * some instance's Awake has run, and a later instance's Awake overwrites them.
 */
using UnityEngine;

//holds prefab objects for factory methods who don't already have references to the objects
public class PrefabHolder : MonoBehaviour {
	public GameObject _playerPrefab;
	public Camera _playerFollowingCamera;
	public Camera _unmovingCamera;
	public GameObject _gridBoxPrefab;
	public GameObject _combatVisualsPrefab;
	public Material _highlightMaterial;
	public GameObject _attackCombatAnimationPrefab;
	public GameObject _popupMessagePrefab;
	public GameObject _percentBarPrefab;

	private static GameObject _staticPlayerPrefab = null;
	private static GameObject _staticCaravanPrefab;
	private static GameObject _staticPlayerFollowingCamera;
	private static GameObject _staticUnmovingCamera;
	private static GameObject _staticGridBoxPrefab;
	private static GameObject _staticCityPrefab;
	private static GameObject _staticCombatVisualsPrefab;
	private static GameObject _staticAttackCombatAnimationPrefab;
	private static GameObject _staticPopupMessagePrefab;
	private static GameObject _staticPercentBarPrefab;

	private void Awake() {
		_staticPlayerPrefab = this._playerPrefab;
		// The cameras are stored as their GameObjects, so the camera getters return the GameObject
		// rather than the Camera component. If a camera field is unassigned, this line throws
		// before the remaining assignments run.
		_staticPlayerFollowingCamera = this._playerFollowingCamera.gameObject;
		_staticUnmovingCamera = this._unmovingCamera.gameObject;
		_staticGridBoxPrefab = this._gridBoxPrefab;
		_staticCombatVisualsPrefab = this._combatVisualsPrefab;
		_staticAttackCombatAnimationPrefab = this._attackCombatAnimationPrefab;
		_staticPopupMessagePrefab = _popupMessagePrefab;
		_staticPercentBarPrefab = _percentBarPrefab;

		VisualFactory.SetHighlightMaterial(_highlightMaterial);
	}

	//methods which return references to static objects.
	public static GameObject GetPlayerPrefab() {
		return _staticPlayerPrefab;
	}
	public static GameObject GetCaravanPrefab() {
		return _staticCaravanPrefab;
	}
	public static GameObject GetPlayerFollowingCameraPrefab() {
		return _staticPlayerFollowingCamera;
	}
	public static GameObject GetUnmovingCameraPrefab() {
		return _staticUnmovingCamera;
	}
	public static GameObject GetGridBoxPrefab() {
		return _staticGridBoxPrefab;
	}
	public static GameObject GetCityPrefab() {
		return _staticCityPrefab;
	}
	public static GameObject GetCombatVisualsPrefab()
	{
		return _staticCombatVisualsPrefab;
	}
	public static GameObject GetAttackCombatAnimationPrefab() {
		return _staticAttackCombatAnimationPrefab;
	}
	public static GameObject GetPopupMessagePrefab() {
		return _staticPopupMessagePrefab;
	}
	public static GameObject GetPercentBarPrefab() {
		return _staticPercentBarPrefab;
	}
}
