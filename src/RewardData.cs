/*
 * Turns one serialized entry into a live reward by switching on _type and passing the matching
 * fields to an EventRewardFactory method, so fields the chosen type does not read are ignored. A
 * Random entry builds each of its nested _rewards the same way, recursively, and hands the
 * finished list to the random-reward factory. Any type not matched, WinGame included, ends in a
 * win-game reward.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Describes one reward: which EventRewardFactory method makes it, and the values it is given.
/// Each kind reads only the fields it needs.
/// </summary>
[System.Serializable]
public class RewardData
{
	/// <summary>
	/// Unity saves a serialized enum field by its numeric value, so inserting or reordering members
	/// here changes which reward existing data selects.
	/// </summary>
	public enum RewardType { Souls, FireMana, EarthMana, WaterMana, RandomMana, ManaTransfer, Gold, GoldPerTurn, Influence,
		Notoriety, NotorietyPerTurn, Spells, Artifacts, Ally, RemoveUnit, Heal, DamageSelf, LocationState, StoryVariable,
		Event, SpawnMapCharacterWithEvent, Encounter, RandomEncounter, RandomAndFixedEncounter, Random, WinGame }

	public RewardType _type;
	/// <summary>
	/// Read by the counted rewards: souls, each mana kind, gold, gold per turn, influence,
	/// notoriety, notoriety per turn, spells, artifacts and self-damage.
	/// </summary>
	public int _amount;
	/// <summary>
	/// Read by Ally, RemoveUnit and SpawnMapCharacterWithEvent.
	/// </summary>
	public CombatFactory.CombatCharacterType _character;
	/// <summary>
	/// Read only by Ally, together with _character.
	/// </summary>
	public bool _forceAffordable;
	/// <summary>
	/// Read, with _pushType, only by ManaTransfer.
	/// </summary>
	public EventManaTransfer.ManaType _pullType;
	public EventManaTransfer.ManaType _pushType;
	public LocationStatus.LocationState _locationState;
	public string _variableName;
	public float _value;
	/// <summary>
	/// Read by Event and SpawnMapCharacterWithEvent.
	/// </summary>
	public EventData _event;
	public GameObject _encounter;
	/// <summary>
	/// Read with _affiliation by RandomEncounter and RandomAndFixedEncounter; the latter also reads
	/// _encounter.
	/// </summary>
	public CombatEncounterData.EncounterDifficulty _difficulty;
	public EnemyAffiliation _affiliation;
	/// <summary>
	/// The rewards that a Random reward picks one from.
	/// </summary>
	public RewardData[] _rewards;

	public IReward CreateRewardObject()
	{
		switch (_type)
		{
		case RewardType.Souls:
			return EventRewardFactory.CreateEventSoulReward(_amount);
		case RewardType.FireMana:
			return EventRewardFactory.CreateEventFireManaReward(_amount);
		case RewardType.EarthMana:
			return EventRewardFactory.CreateEventEarthManaReward(_amount);
		case RewardType.WaterMana:
			return EventRewardFactory.CreateEventWaterManaReward(_amount);
		case RewardType.RandomMana:
			return EventRewardFactory.CreateEventRandomManaReward(_amount);
		case RewardType.ManaTransfer:
			return EventRewardFactory.CreateEventManaTransfer(_pullType, _pushType);
		case RewardType.Gold:
			return EventRewardFactory.CreateEventGoldReward(_amount);
		case RewardType.GoldPerTurn:
			return EventRewardFactory.CreateEventGoldPerTurnReward(_amount);
		case RewardType.Influence:
			return EventRewardFactory.CreateEventInfluenceReward(_amount);
		case RewardType.Notoriety:
			return EventRewardFactory.CreateEventNotorietyReward(_amount);
		case RewardType.NotorietyPerTurn:
			return EventRewardFactory.CreateEventNotorietyPerTurnReward(_amount);
		case RewardType.Spells:
			return EventRewardFactory.CreateEventSpellReward(_amount);
		case RewardType.Artifacts:
			return EventRewardFactory.CreateEventArtifactReward(_amount);
		case RewardType.Ally:
			return EventRewardFactory.CreateEventAllyReward(_character, _forceAffordable);
		case RewardType.RemoveUnit:
			return EventRewardFactory.CreateEventRemoveUnitReward(_character);
		case RewardType.Heal:
			return EventRewardFactory.CreateEventHealReward();
		case RewardType.DamageSelf:
			return EventRewardFactory.CreateEventDamageSelfReward(_amount);
		case RewardType.LocationState:
			return EventRewardFactory.CreateEventLocationStateChangeReward(_locationState);
		case RewardType.StoryVariable:
			return EventRewardFactory.CreateEventStoryVariableReward(_variableName, _value);
		case RewardType.Event:
			return EventRewardFactory.CreateEventEventReward(_event);
		case RewardType.SpawnMapCharacterWithEvent:
			return EventRewardFactory.CreateEventSpawnMapCharacterWithEventReward(_event, _character);
		case RewardType.Encounter:
			return EventRewardFactory.CreateEventEncounterReward(_encounter);
		case RewardType.RandomEncounter:
			return EventRewardFactory.CreateEventRandomEncounterReward(_difficulty, _affiliation);
		case RewardType.RandomAndFixedEncounter:
			return EventRewardFactory.CreateRandomEncounterAndFixedEncounterReward(_difficulty, _encounter, _affiliation);
		case RewardType.Random:
			List<IReward> rewards = new List<IReward>();
			// Each nested entry is built by this same method, so a nested Random entry yields its
			// own random reward inside this one.
			foreach (RewardData data in _rewards)
			{
				rewards.Add(data.CreateRewardObject());
			}
			return EventRewardFactory.CreateEventRandomReward(rewards);
		// WinGame shares the default branch, so a _type value outside the enum also produces a
		// win-game reward.
		case RewardType.WinGame:
		default:
			return EventRewardFactory.CreateWinGameReward();
		}
	}
}
