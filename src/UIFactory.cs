/*
 * Instantiates UI prefabs loaded from Resources and returns their component through its interface,
 * creating a new scene object on each call.
 */
using UnityEngine;

public class UIFactory {
	public UIFactory() {
	}

	public static ISpellListVisuals CreateSpellListVisuals() {
		GameObject visualsPrefab = Object.Instantiate(Resources.Load("UI/SpellList")) as GameObject;
		ISpellListVisuals visuals = visualsPrefab.GetComponent<SpellListVisuals>();
		return visuals;
	}

	public static IArtifactPicker CreateArtifactPicker() {
		GameObject pickerPrefab = Object.Instantiate(Resources.Load("Prefabs/ArtifactPickingPopup")) as GameObject;
		IArtifactPicker picker = pickerPrefab.GetComponent<ArtifactPickingPopup>();
		return picker;
	}
}
