/*
 * Builds random enemy encounters for the map. On first access to Instance it loads every prefab in
 * the Resources "Encounters" folder, keeps those flagged for random placement and sorts them into
 * one list per difficulty. A request draws one of a difficulty at random and, one time in ten,
 * adds a second draw's characters as reinforcements. Each encounter becomes a combat formation
 * wrapped in a map character, with a SoulAwarder tied to the static _soulEater.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EnemyEncounterManager
{
	/// <summary>
	/// Compared against Random.value, which lies in [0, 1], so about one call in ten takes the
	/// reinforcement path.
	/// </summary>
	const float kReinforcementChance = 0.1f;
	
	public static SoulEater _soulEater;
	public static SorcererLevelUpSystem _levelSystem;
	
	/// <summary>
	/// Indexed by the difficulty enum cast to int, so the enum values have to run from 0 to count
	/// minus 1.
	/// </summary>
	List<CombatEncounterData>[] _encountersByDifficulty;
	
	private EnemyEncounterManager()
	{
		CreateEncounterData();
	}
	
	private static EnemyEncounterManager _instance = null;
	public static EnemyEncounterManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new EnemyEncounterManager();
			}
			return _instance;
		}
	}
	
	void CreateEncounterData()
	{
		int numberOfDifficultyLevels = Enum.GetValues(typeof(CombatEncounterData.EncounterDifficulty)).Length;
		_encountersByDifficulty = new List<CombatEncounterData>[numberOfDifficultyLevels];
		for (int i = 0; i < numberOfDifficultyLevels; i++)
		{
			_encountersByDifficulty[i] = new List<CombatEncounterData>();
		}
		
		SetupEncounters();
	}
	
	void SetupEncounters()
	{
		UnityEngine.Object[] loadedEncounters = Resources.LoadAll("Encounters", typeof(GameObject));
		foreach (UnityEngine.Object encounter in loadedEncounters)
		{
			GameObject encounterData = encounter as GameObject;
			CombatEncounterData encounterScript = encounterData.GetComponent<CombatEncounterData>();
			// Unflagged prefabs are loaded but never stored, so they are never drawn.
			if (encounterScript._canBeRandomlyPlaced)
			{
				SetupEncounterByDifficulty(encounterScript);
			}
		}
	}
	
	void SetupEncounterByDifficulty(CombatEncounterData encounterData)
	{
		_encountersByDifficulty[(int)encounterData._difficulty].Add(encounterData);
	}
	
	public CombatEncounterData GetRandomEncounterDataByDifficulty(CombatEncounterData.EncounterDifficulty difficulty)
	{
		List<CombatEncounterData> encounters = _encountersByDifficulty[(int)difficulty];
		// The int overload excludes the upper bound; an empty list gives index 0 and throws.
		return encounters[UnityEngine.Random.Range(0, encounters.Count)];
	}
	
	public MapCharacter CreateEncounterByDifficulty(CombatEncounterData.EncounterDifficulty difficulty)
	{
		if (UnityEngine.Random.value < kReinforcementChance)
		{
			return CreateEncounterWithReinforcement(GetRandomEncounterDataByDifficulty(difficulty), difficulty);
		}
		else
		{
			return CreateEncounter(GetRandomEncounterDataByDifficulty(difficulty));
		}
	}

	MapCharacter CreateEncounterWithReinforcement(CombatEncounterData encounter, CombatEncounterData.EncounterDifficulty difficulty)
	{
		MapCharacter mapChar = CreateEncounter(encounter);
		// This second draw may pick the same encounter data as the first.
		MapCharacter reinforcementMapChar = CreateEncounter(GetRandomEncounterDataByDifficulty(difficulty));

		foreach (CombatCharacter c in reinforcementMapChar.Formation.Characters)
		{
			mapChar.Formation.AddReinforcementCharacter(c);
		}

		// Only the donor wrapper is removed once its characters are moved over.
		reinforcementMapChar.Destroy();

		return mapChar;
	}
	
	public MapCharacter CreateEncounter(CombatEncounterData encounter)
	{
		CombatFormation formation = new CombatFormation();
		
		for (int i = 0; i < encounter._combatants.Length; i++)
		{
  			formation.AddCharacter(CombatFactory.CreateCombatCharacter(encounter._combatants[i].ToString()));
		}
		
		GameObject charObject;
		// Every encounter's map character is built as the Militia type, whatever its combatants.
		MapCharacter encounterMapChar = CharacterFactory.CreateMapCharacter(CombatFactory.CombatCharacterType.Militia.ToString(), formation, out charObject);
		new SoulAwarder(formation.Characters.Count, formation, _soulEater);
		return encounterMapChar;
	}
}
