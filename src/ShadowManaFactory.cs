using UnityEngine;

public class ShadowManaFactory {
	public static SorcererManaSystem _manaSystem;

	public static void AddShadowManaToGame() {
		ShadowManaSource shadowManaSource = new ShadowManaSource(CreateShadowManaVisuals());
		_manaSystem.AddExternalManaType(shadowManaSource);
	}
	
	private static IManaSourceVisuals CreateShadowManaVisuals() {
		// Resources/UI/ShadowManaUI is instantiated, so each call makes a new UI object.
		GameObject visualsPrefab = Object.Instantiate(Resources.Load("UI/ShadowManaUI")) as GameObject;
		ManaSourceVisuals visuals = visualsPrefab.GetComponent<ManaSourceVisuals>();
		//make these visuals a child of the sorcerer mana system visuals so they can be reference by those.
		SorcererManaSystemVisuals sorcVisuals = _manaSystem.Visuals as SorcererManaSystemVisuals;
		visuals.transform.parent = sorcVisuals.transform;
		return visuals;
	}
}
