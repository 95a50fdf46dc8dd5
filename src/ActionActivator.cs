/*
 * Registers actions with the pickers that let them be chosen. Combat actions go both to the
 * character's action list and to the combat picker, while world spells go only to the world
 * picker. The overloads taking a Vector3 pass it on to the picker's AddSpell as a start position.
 */
using UnityEngine;

public class ActionActivator {
	public ActionActivator(){
		
	}
	
	public static void MakeCombatActionUseable(CombatCharacter character, ICombatSpellPicker cSpellPicker, ICombatAction action){
		character.AddAction(action);
		cSpellPicker.AddSpell(action);
	}
	
	public static void MakeCombatActionUseable(CombatCharacter character, ICombatSpellPicker cSpellPicker, ICombatAction action, Vector3 startPosition){
		character.AddAction(action);
		cSpellPicker.AddSpell(action, startPosition);
	}

	public static void MakeWorldSpellUseable(CombatCharacter character, IWorldSpellPicker spellPicker, IWorldSpell action){
		spellPicker.AddSpell(action);
	}
	
	public static void MakeWorldSpellUseable(CombatCharacter character, IWorldSpellPicker spellPicker, IWorldSpell action, Vector3 startPosition){
		spellPicker.AddSpell(action, startPosition);
	}
}
