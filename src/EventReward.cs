/*
 * Implements the outcomes an event choice can apply, each as an IReward, plus one ICost. CanAfford
 * says whether an outcome can be applied now. Reward applies it and invokes the callback to report
 * completion. SetLocationStatus hands over the event's location for the rewards that use it.
 * Negative amounts generally act as costs: CanAfford checks that the current stock covers the
 * negation, and Reward spends or removes it. Combat rewards complete only after their combat ends,
 * and EventRandomReward applies one affordable child chosen at random.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventAllyReward : IReward {

	CombatFormation _playerFormation;
	CombatFactory.CombatCharacterType _allyType;
    bool _forceAffordable = false;

	public EventAllyReward(CombatFormation playerFormation, CombatFactory.CombatCharacterType allyType, bool forceAffordable)
	{
		_playerFormation = playerFormation;
		_allyType = allyType;
        _forceAffordable = forceAffordable;
	}

	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
        // The ally type's enum name is the character name passed to the factory.
        _playerFormation.AddCharacter(CombatFactory.CreateCombatCharacter(_allyType.ToString()));
        callback();
	}

    public void SetLocationStatus(LocationStatus locationStatus) { }

    public bool CanAfford()
    {
        // Example: MaxArmySize 5 with 5 characters leaves 0 spaces, so this is affordable only
        // with forceAffordable.
        int emptySpaces = _playerFormation.MaxArmySize - _playerFormation.Characters.Count;
        return emptySpaces >= 1 || _forceAffordable;
    }
}

public class EventArtifactReward : IReward
{
	int _numArtifacts;
	SorcererLevelUpSystem _levelUpSystem;
	RewardSpace.RewardFinishedCallback _callback;

	public EventArtifactReward(int numArtifacts, SorcererLevelUpSystem levelUpSystem)
	{
		_levelUpSystem = levelUpSystem;
		_numArtifacts = numArtifacts;
	}

	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
		// Positive counts grant artifacts and finish when the level-up system calls back. Zero or
		// negative counts go to removal, and zero removes nothing.
		if (_numArtifacts > 0)
			AddArtifacts(callback);
		else
			RemoveArtifacts(callback);
	}

	void AddArtifacts(RewardSpace.RewardFinishedCallback callback)
	{
		_levelUpSystem.GetNewArtifacts(_numArtifacts, delegate{
			callback();
		});
	}

	void RemoveArtifacts(RewardSpace.RewardFinishedCallback callback)
	{
		for (int i = 0; i < -_numArtifacts; i++)
		{
			_levelUpSystem.RemoveRandomArtifact();
		}
		callback();
	}

    public void SetLocationStatus(LocationStatus locationStatus) { }

    public bool CanAfford()
    {
        // Granting is always affordable; removing n needs at least n picked artifacts, so -2 needs
        // 2.
        return _numArtifacts > 0 || -_numArtifacts <= _levelUpSystem.GetNumberOfPickedArtifacts();
    }
}

public class EventDamageSelfReward : IReward
{
	int _damage;
	CombatCharacter _toDamage;

	public EventDamageSelfReward(int damage, CombatCharacter toDamage)
	{
		_damage = damage;
		_toDamage = toDamage;
	}

	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
		// Applied without any affordability check, since CanAfford is always true here.
		_toDamage.Damage(_damage);
		
		callback();
	}

	void Finished()
	{

	}

    public void SetLocationStatus(LocationStatus locationStatus) { }

    public bool CanAfford()
    {
        return true;
    }
}

public class EventEncounterReward : IReward
{
	GameObject _encounterData;
	EnemyEncounterManager _encounterManager;
	MapCharacter _playerCharacter;
	RewardSpace.RewardFinishedCallback _callback;

	public EventEncounterReward(GameObject encounterData,
	                            EnemyEncounterManager encounterManager,
	                            MapCharacter playerCharacter)
	{
		_encounterData = encounterData;
		_encounterManager = encounterManager;
		_playerCharacter = playerCharacter;
	}

	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
		MapCharacter enemy = _encounterManager.CreateEncounter(_encounterData.GetComponent<CombatEncounterData>());
		_callback = callback;
		// Finished runs when the combat ends and decides whether to report completion.
		CombatFactory.CreateCombat(_playerCharacter, enemy, Finished);

	}

	void Finished()
	{
		// The callback is invoked only while the player's formation is not finished, so after a
		// combat that finishes it, this reward never reports completion.
		if(!_playerCharacter.Formation.IsFinished())
			_callback();
	}

    public void SetLocationStatus(LocationStatus locationStatus) { }
	 
    public bool CanAfford()
    {
        return true;
    }

}

public class EventEventReward : IReward
{
	EventData _eventData;
	LocationStatus _locationStatus;
	RewardSpace.RewardFinishedCallback _callback;

	public EventEventReward(EventData eventData)
	{
		_eventData = eventData;
	}

	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
		_callback = callback;
		// The nested event receives the location stored by SetLocationStatus, so that call has to
		// come before Reward. EventFinished relays the nested event's completion.
		_eventData.CreateEvent(_locationStatus, EventFinished);
	}

	void EventFinished()
	{
		_callback();
	}

    public void SetLocationStatus(LocationStatus locationStatus)
    {
        _locationStatus = locationStatus;
    }

    public bool CanAfford()
    {
        return true;
    }

}

public class EventGoldPerTurnReward : IReward
{
	InfluenceManager _influenceManager;
	int _goldPerTurnDelta;

	public EventGoldPerTurnReward(InfluenceManager influenceManager, int goldPerTurnDelta)
	{
		_influenceManager = influenceManager;
		_goldPerTurnDelta = goldPerTurnDelta;
	}

    public bool CanAfford()
    {
        return true;
    }

    public void SetLocationStatus(LocationStatus locationStatus) { }

	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
		_influenceManager.ModifyGoldPerTurn(_goldPerTurnDelta);
		callback();
	}

}

public class EventGoldReward : IReward
{
	InfluenceManager _influenceManager;
	int _gold;

	public EventGoldReward(InfluenceManager influenceManager, int gold)
	{
		_gold = gold;
		_influenceManager = influenceManager;
	}

    public bool CanAfford()
    {
        // Example: gold -10 is affordable with 10 or more gold; a positive amount passes with any
        // balance at or above its negation.
        return _influenceManager.Gold >= -_gold;
    }

    public void SetLocationStatus(LocationStatus locationStatus) { }

	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
		_influenceManager.ModifyGold(_gold);
		callback();
	}
}

public class EventHealReward : IReward
{
	CombatFormation _formation;

	public EventHealReward(CombatFormation formation)
	{
		_formation = formation;
	}

	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
		foreach(CombatCharacter character in _formation.Characters)
		{
			// Each character is healed by its full MaxHP amount.
			character.Heal(character.MaxHP);
		}

		callback();
	}

    public void SetLocationStatus(LocationStatus locationStatus) { }

    public bool CanAfford()
    {
        return true;
    }
}

public class EventInfluenceReward : IReward
{
	InfluenceManager _influenceManager;
	int _reward;

	public EventInfluenceReward(InfluenceManager influenceManager, int reward)
	{
		_reward = reward;
		_influenceManager = influenceManager;
	}

	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
		_influenceManager.Influence += _reward;
		callback();
	}

    public void SetLocationStatus(LocationStatus locationStatus) { }

    public bool CanAfford()
    {
        // Same sign rule as gold: a negative reward needs at least its negation in influence.
        return _influenceManager.Influence >= -_reward;
    }
}

public class EventLocationStateChangeReward : IReward
{
	LocationStatus.LocationState _newState;
	LocationStatus _locationStatus;
    CapturedManager _capturedManager;
	
	public EventLocationStateChangeReward(LocationStatus.LocationState locationState, CapturedManager capturedManager)
	{
		_newState = locationState;
        _capturedManager = capturedManager;
	}

    public bool CanAfford()
    {
        return true;
    }

	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
		// SetLocationStatus must have been called first, since every case acts on the stored
		// location. Only Captured also registers the location with the captured manager; any other
		// state value changes nothing but still calls back.
		switch(_newState)
		{
		case LocationStatus.LocationState.Open:
			_locationStatus.OpenLocation();
			break;
		case LocationStatus.LocationState.Captured:
			_locationStatus.CaptureLocation();
            _capturedManager.AddCapturedLocation(_locationStatus);
			break;
		case LocationStatus.LocationState.Destroyed:
			_locationStatus.DestroyLocation();
			break;
		}
		callback();
	}

	public void SetLocationStatus(LocationStatus locationStatus)
	{
		_locationStatus = locationStatus;
	}
}

public class EventManaCost : ICost
{
	int _fireCost;
	int _earthCost;
	int _waterCost;
	SorcererManaSystem _manaSystem;

	public EventManaCost(int fireCost, int earthCost, int waterCost, SorcererManaSystem manaSystem)
	{
		_fireCost = fireCost;
		_earthCost = earthCost;
		_waterCost = waterCost;
		_manaSystem = manaSystem;
	}

	public bool CanAfford()
	{
		// Each element must be covered separately; costs of 2 fire, 0 earth and 1 water need at
		// least 2 fire and 1 water.
		return _manaSystem.FireMana >= _fireCost && _manaSystem.EarthMana >= _earthCost && _manaSystem.WaterMana >= _waterCost;
	}

	public void Purchase()
	{
		// Only positive costs are spent; zero or negative entries are skipped.
		if (_fireCost > 0)
        	_manaSystem.SpendFireMana(_fireCost, new Vector3(0, 0.1f, 0));
		if (_earthCost > 0)
        	_manaSystem.SpendEarthMana(_earthCost, new Vector3(0, 0.1f, 0));
		if (_waterCost > 0)
        	_manaSystem.SpendWaterMana(_waterCost, new Vector3(0, 0.1f, 0));
	}
}

public class EventManaReward : IReward
{
	int _fireReward;
	int _earthReward;
	int _waterReward;
	SorcererManaSystem _manaSystem;

	public EventManaReward(int fireReward, int earthReward, int waterReward, SorcererManaSystem manaSystem)
	{
		_fireReward = fireReward;
		_earthReward = earthReward;
		_waterReward = waterReward;
		_manaSystem = manaSystem;
	}

    public bool CanAfford()
    {
        // Each negative amount must be covered by its own mana type, unless the mana system allows
        // overspending, which makes any amount affordable.
        return (_manaSystem.FireMana >= -_fireReward && _manaSystem.EarthMana >= -_earthReward && _manaSystem.WaterMana >= -_waterReward) || _manaSystem.AllowsOverspending;
    }

    public void SetLocationStatus(LocationStatus locationStatus) { }

	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
		// Each element is handled on its own: positive amounts are added, negative ones are spent
		// by their negation, and zeros are skipped.
		if (_fireReward > 0)
			_manaSystem.AddFireMana(_fireReward);
		if (_fireReward < 0)
			_manaSystem.SpendFireMana(-_fireReward, new Vector3(0, 0.1f, 0));
		if (_earthReward > 0)
			_manaSystem.AddEarthMana(_earthReward);
		if (_earthReward < 0)
			_manaSystem.SpendEarthMana(-_earthReward, new Vector3(0, 0.1f, 0));

		if (_waterReward > 0)
			_manaSystem.AddWaterMana(_waterReward);
		if (_waterReward < 0)
			_manaSystem.SpendWaterMana(-_waterReward, new Vector3(0, 0.1f, 0));
		
		callback();
	}
}

public class EventManaTransfer : IReward
{
	public enum ManaType {Fire, Earth, Water};

	ManaType _pullType;
	ManaType _pushType;
	SorcererManaSystem _manaSystem;

	public EventManaTransfer(ManaType pullType, ManaType pushType, SorcererManaSystem manaSystem)
	{
		_pullType = pullType;
		_pushType = pushType;
		_manaSystem = manaSystem;
	}

    public bool CanAfford()
    {
        return true;
    }

    public void SetLocationStatus(LocationStatus locationStatus) { }

	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
		// Moves the whole stock of the pull type into the push type. With 5 fire and Fire to
		// Earth, 5 fire is spent and 5 earth added. When both types match, the amount is spent and
		// then added back.
		int pulledMana = PullMana();
		PushMana(pulledMana);

		callback();

	}

	int PullMana()
	{
		int output = 0;
		switch(_pullType)
		{
		case ManaType.Fire:
			output = _manaSystem.FireMana;
			_manaSystem.SpendFireMana(output, new Vector3(0, 0.1f, 0));
			break;
		case ManaType.Earth:
			output = _manaSystem.EarthMana;
			_manaSystem.SpendEarthMana(output, new Vector3(0, 0.1f, 0));
			break;
		case ManaType.Water:
			output = _manaSystem.WaterMana;
			_manaSystem.SpendWaterMana(output, new Vector3(0, 0.1f, 0));
			break;
		}
		return output;
	}

	void PushMana(int amount)
	{
		switch(_pushType)
		{
		case ManaType.Fire:
			_manaSystem.AddFireMana(amount, new Vector3(0, 0.1f, 0));
			break;
		case ManaType.Earth:
			_manaSystem.AddEarthMana(amount, new Vector3(0, 0.1f, 0));
			break;
		case ManaType.Water:
			_manaSystem.AddWaterMana(amount, new Vector3(0, 0.1f, 0));
			break;
		}
	}
}

public class EventNotorietyPerTurnReward : IReward
{
	NotorietyManager _notorietyManager;
	int _notorietyPerTurnDelta;
	
	public EventNotorietyPerTurnReward(NotorietyManager notorietyManager, int notorietyPerTurnDelta)
	{
		_notorietyManager = notorietyManager;
		_notorietyPerTurnDelta = notorietyPerTurnDelta;
	}

    public bool CanAfford()
    {
        return true;
    }

    public void SetLocationStatus(LocationStatus locationStatus) { }
	
	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
		_notorietyManager.ChangeNotorietyPerTurn(_notorietyPerTurnDelta);
		callback();
	}
	
}

public class EventNotorietyReward : IReward
{
	NotorietyManager _notorietyManager;
	int _notorietyIncrement;
	
	public EventNotorietyReward(NotorietyManager notorietyManager, int notorietyIncrement)
	{
        _notorietyManager = notorietyManager;
		_notorietyIncrement = notorietyIncrement;
	}
	
    public bool CanAfford()
    {
        return true;
    }

    public void SetLocationStatus(LocationStatus locationStatus) { }

	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
		_notorietyManager.ChangeNotorietyValue(_notorietyIncrement, false);
		callback();
	}
}

public class EventRandomEncounterAndFixedEncounterReward : IReward
{

    CombatEncounterData.EncounterDifficulty _difficulty;
	GameObject _encounterData;
	EnemyEncounterManager _encounterManager;
	MapCharacter _playerCharacter;
	RewardSpace.RewardFinishedCallback _callback;
    RandomEncounterGenerator _randomEncounterGenerator;
    EnemyAffiliation _enemyType;
    NotorietyManager _notorietyManager;

	public EventRandomEncounterAndFixedEncounterReward(CombatEncounterData.EncounterDifficulty difficulty,
                                          EnemyEncounterManager encounterManager,
                                          MapCharacter playerCharacter,
                                          GameObject encounterData,
                                          RandomEncounterGenerator randomEncounterGenerator,
                                          EnemyAffiliation enemyType,
                                          NotorietyManager notorietyManager)
	{
        _randomEncounterGenerator = randomEncounterGenerator;
		_difficulty = difficulty;
		_encounterManager = encounterManager;
		_playerCharacter = playerCharacter;
		_encounterData = encounterData;
        _enemyType = enemyType;
        _notorietyManager = notorietyManager;
	}

    public bool CanAfford()
    {
        return true;
    }

	public void SetLocationStatus(LocationStatus locationStatus)
	{
        _locationDifficulty = locationStatus.Difficulty;
	}

    /// <summary>
    /// Default used for the notoriety comparison when SetLocationStatus has not been called.
    /// </summary>
    CombatEncounterData.EncounterDifficulty _locationDifficulty = CombatEncounterData.EncounterDifficulty.Insane;

	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
        MapCharacter enemy;
        // The reinforced random encounter is used only when notoriety exceeds the location's
        // difficulty; otherwise the plain one is used.
        if(_notorietyManager.Notoriety > _locationDifficulty)
        {
            enemy = _randomEncounterGenerator.CreateRandomEncounterWithReinforcement(_difficulty, _enemyType);
        }
        else
        {
            enemy = _randomEncounterGenerator.CreateRandomEncounter(_difficulty, _enemyType);
        }
		MapCharacter fixedEnemy = _encounterManager.CreateEncounter(_encounterData.GetComponent<CombatEncounterData>());
		// The fixed encounter's characters are moved into the random enemy's formation and its own
		// map character is destroyed, so the player fights one combined enemy.
		foreach(CombatCharacter cc in fixedEnemy.Formation.Characters)
		{
			enemy.Formation.AddCharacter(cc);
		}
		fixedEnemy.Destroy();
		_callback = callback;
		CombatFactory.CreateCombat(_playerCharacter, enemy, Finished);
	}

	void Finished()
	{
		// Same completion rule as the other combat rewards: there is no callback when the player's
		// formation is finished.
		if(!_playerCharacter.Formation.IsFinished())
			_callback();
	}
}

public class EventRandomEncounterReward : IReward
{

    CombatEncounterData.EncounterDifficulty _difficulty;
	EnemyEncounterManager _encounterManager;
	MapCharacter _playerCharacter;
	RewardSpace.RewardFinishedCallback _callback;
    RandomEncounterGenerator _randomEncounterGenerator;
    EnemyAffiliation _enemyType;
    NotorietyManager _notorietyManager;

	public EventRandomEncounterReward(CombatEncounterData.EncounterDifficulty difficulty,
                                          EnemyEncounterManager encounterManager,
                                          MapCharacter playerCharacter,
                                          RandomEncounterGenerator randomEncounterGenerator,
                                          EnemyAffiliation enemyType,
                                          NotorietyManager notorietyManager)
	{
        _randomEncounterGenerator = randomEncounterGenerator;
		_difficulty = difficulty;
		_encounterManager = encounterManager;
		_playerCharacter = playerCharacter;
        _enemyType = enemyType;
        _notorietyManager = notorietyManager;
	}

    public bool CanAfford()
    {
        return true;
    }

	public void SetLocationStatus(LocationStatus locationStatus)
	{
        _locationDifficulty = locationStatus.Difficulty;
	}

    CombatEncounterData.EncounterDifficulty _locationDifficulty = CombatEncounterData.EncounterDifficulty.Insane;

	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
        MapCharacter enemy;
        // Same notoriety rule as the combined encounter reward, including the Insane default
        // before SetLocationStatus.
        if(_notorietyManager.Notoriety > _locationDifficulty)
        {
            enemy = _randomEncounterGenerator.CreateRandomEncounterWithReinforcement(_difficulty, _enemyType);
        }
        else
        {
            enemy = _randomEncounterGenerator.CreateRandomEncounter(_difficulty, _enemyType);
        }
		_callback = callback;
		CombatFactory.CreateCombat(_playerCharacter, enemy, Finished);
	}

	void Finished()
	{
		if(!_playerCharacter.Formation.IsFinished())
			_callback();
	}
}

public class EventRandomManaReward : IReward
{
	int _manaAmount;
	SorcererManaSystem _manaSystem;
	
	public EventRandomManaReward(int manaAmount, SorcererManaSystem manaSystem)
	{
		_manaAmount = manaAmount;
		_manaSystem = manaSystem;
	}
	
	public bool CanAfford()
    {
		int totalMana = _manaSystem.FireMana + _manaSystem.EarthMana + _manaSystem.WaterMana;
		// Negative amounts are checked against the total of all three mana types rather than any
		// single one, unless overspending is allowed.
		return totalMana >= -_manaAmount || _manaSystem.AllowsOverspending;
    }
	
    public void SetLocationStatus(LocationStatus locationStatus) { }
	
	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
		// A positive amount generates that many single mana units; the loop does nothing for zero
		// or negative amounts.
		for (int i = 0; i < _manaAmount; i++)
		{
			_manaSystem.GenerateMana(new Vector2(0,0));
		}

		if (_manaAmount < 0)
			_manaSystem.SpendRandomMana(-_manaAmount, new Vector3(0, 0.1f, 0));

		callback();
	}
}

public class EventRandomReward : IReward
{
	List<IReward> _rewards;
	
	public EventRandomReward(List<IReward> rewards)
	{
		_rewards = rewards;
	}
	
    public bool CanAfford()
    {
		// Affordable when at least one child is; an empty list is never affordable.
		return _rewards.Exists(delegate(IReward reward) {
			return reward.CanAfford();
		});
    }
	
    public void SetLocationStatus(LocationStatus locationStatus)
	{
        // Forwarded to every child, since which one will be chosen is not known until Reward.
        foreach(IReward reward in _rewards)
        {
            reward.SetLocationStatus(locationStatus);
        }
	}

	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
        // Affordability is re-checked at reward time, not when the choice was offered; when an
        // earlier reward of the choice left none affordable, nothing is given.
        List<IReward> affordableRewards = _rewards.FindAll(delegate(IReward reward) {
            return reward.CanAfford();
        });
		if (affordableRewards.Count == 0)
		{
			callback();
			return;
		}

		// Random.Range with int bounds excludes the upper bound, so the index always falls inside
		// the affordable list.
		int random = Random.Range(0, affordableRewards.Count);
		affordableRewards[random].Reward(callback);
	}
}

public class EventRemoveUnitReward : IReward
{
	CombatFactory.CombatCharacterType _typeToRemove;

	CombatFormation _formation;
	
	public EventRemoveUnitReward(CombatFactory.CombatCharacterType typeToRemove, CombatFormation formation)
	{
		_typeToRemove = typeToRemove;
        _formation = formation;
	}
	
	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
        // Units are matched by Name against the type's enum name, and only the first match is
        // removed.
        CombatCharacter characterToRemove = _formation.Characters.Find(cc => cc.Name == _typeToRemove.ToString());
        _formation.RemoveCharacter(characterToRemove);
		
		callback();
	}

    public void SetLocationStatus(LocationStatus locationStatus) { }
	
    public bool CanAfford()
    {
        // Affordable only while the formation holds at least one unit whose Name equals the type's
        // enum name, the same match Reward uses.
        foreach(CombatCharacter cc in _formation.Characters)
        {
            if(cc.Name == _typeToRemove.ToString())
            {
                return true;
            }
        }
        return false;
    }
}

public class EventSoulReward : IReward
{
	int _soulReward;
	SoulEater _soulEater;
	
	public EventSoulReward(int soulReward, SoulEater soulEater)
	{
		_soulReward = soulReward;
		_soulEater = soulEater;
	}
	
	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
		// Zero and negative values go to ConsumeSouls with their negation, so zero consumes none.
		if (_soulReward > 0)
			_soulEater.AddSouls(_soulReward);
		else
			_soulEater.ConsumeSouls(-_soulReward);
		callback();
	}
	
    public void SetLocationStatus(LocationStatus locationStatus) { }
	
    public bool CanAfford()
    {
		// Example: -3 souls needs at least 3 souls; positive gains pass with any count at or above
		// the negation.
		return _soulEater.Souls >= -_soulReward;
    }
}


public class EventSpawnMapCharacterWithEventReward : IReward
{
	EventData _eventData;
	CombatFactory.CombatCharacterType _visuals;
	
	public EventSpawnMapCharacterWithEventReward(EventData eventData, CombatFactory.CombatCharacterType visuals)
	{
		_eventData = eventData;
		_visuals = visuals;
	}
	
	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
		// The chasing enemy carries the event data and is placed at a random spawning location,
		// not at the event's own location.
		LocationStatus spawningLocation = EnemyUnitSpawnManager.GetRandomSpawningLocation();
		MapCharacter character = CharacterFactory.CreateEventSpawningChasingEnemy(_visuals.ToString(), _eventData);
		character.Teleport(spawningLocation.Position);
		callback();
	}
	
    public void SetLocationStatus(LocationStatus locationStatus) { }
	
    public bool CanAfford()
    {
		return true;
    }
}

public class EventSpellReward : IReward
{
	int _numSpells;
	SorcererLevelUpSystem _levelUpSystem;
	RewardSpace.RewardFinishedCallback _callback;
	public EventSpellReward(int numSpells, SorcererLevelUpSystem levelUpSystem)
	{
		_levelUpSystem = levelUpSystem;
		_numSpells = numSpells;
	}
	
	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
		_callback = callback;
		// Completion is reported as soon as GetNewSpells returns.
		_levelUpSystem.GetNewSpells(_numSpells, Finished);

		callback();
	}
	
	void Finished()
	{
		
	}
	
    public void SetLocationStatus(LocationStatus locationStatus) { }
	
    public bool CanAfford()
    {
		return true;
    }
}

public class EventStoryVariableReward : IReward
{
	string _variable;
	float _value;
	StoryEventVariables _variables;

	public EventStoryVariableReward(string variable, float value, StoryEventVariables variables)
	{
		_variable = variable;
		_value = value;
		_variables = variables;
	}

	public void Reward(RewardSpace.RewardFinishedCallback callback)
	{
		// Stores the value under the given variable name in the shared story variables.
		_variables.SetVariable(_variable, _value);
		callback();
	}

    public void SetLocationStatus(LocationStatus locationStatus) { }

    public bool CanAfford()
    {
        return true;
    }
}
