/*
 * Builds a ScoreSystem from four registered statics and reads UISpellList from the level-up
 * system, so that system must be registered first.
 */
using UnityEngine;

public class ScoreSystemFactory {
	public static NotorietyManager _notorietyManager;
	public static InfluenceManager _influenceManager;
	public static SorcererLevelUpSystem _levelUpSystem;
	public static PlayerCharacter _pc;

	public static ScoreSystem CreateScoreSystem() {
		ScoreSystem scoreSystem = new ScoreSystem(_notorietyManager, _influenceManager, _levelUpSystem.UISpellList, _levelUpSystem, _pc);
		return scoreSystem;
	}
}
