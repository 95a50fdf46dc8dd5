/*
 * Static slots for the player's combat character and map character.
 */
using UnityEngine;

public class GlobalPlayer : MonoBehaviour {

	public static CombatCharacter PlayerCombatCharacter {
		get; set;
	}

	public static PlayerCharacter PlayerMapCharacter {
		get; set;
	}

}
