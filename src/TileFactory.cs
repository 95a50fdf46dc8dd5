/*
 * Instantiates grid box prefabs from PrefabHolder under one lazily created "Grid" parent. Each box
 * is initialised with the registered player character and the caller's path show and hide
 * delegates.
 */
using UnityEngine;

public class TileFactory : MonoBehaviour {
	private static GameObject _gridHolder;

	private static PlayerCharacter _pc = null;

	public static void RegisterPlayerCharacter(PlayerCharacter pc) {
		_pc = pc;
	}

	public static void RegisterTurnManager(TurnManager tm) {
	}

	public static GridBox CreateGridBox(GridBox.ShowPathDelegate showPathDelegate, GridBox.HidePathDelegate hidePathDelegate) {
		//make the grid holder if it didn't exist before.
		if(_gridHolder == null) {
			_gridHolder = new GameObject("Grid");
		}

		GameObject boxPrefab = Instantiate(PrefabHolder.GetGridBoxPrefab()) as GameObject;
		boxPrefab.transform.parent = _gridHolder.transform;
		GridBox grid = boxPrefab.GetComponentInChildren<GridBox>();
		grid.Init(_pc, showPathDelegate, hidePathDelegate);
		return grid;
	}
}
