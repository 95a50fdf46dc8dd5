using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One fighter: its stats, its actions and the picker that chooses among them. The visuals are only
/// told what happened; the numbers live here.
/// </summary>
public class CombatCharacter
{
	public delegate void DiedDelegate();
	public delegate void DamagedDelegate(int damage);
	public delegate void ModifyDamageDelegate(ref int damage);
	public delegate void CombatActionPicked(ICombatAction action, CombatCharacter actionOwner);

	public event DiedDelegate DiedEvent = () => {};
	/// <summary>
	/// Reports only the HP lost, after armour and block.
	/// </summary>
	public event DamagedDelegate DamagedEvent = (int damage) => {};
	public event ModifyDamageDelegate ModifyDamageEvent = (ref int damage) => {};
	public event Action BeginTurnEvent = () => {};
	public event Action PerformActionEvent = () => {};
	public event Action<CombatFormation> AddedToFormationEvent = (CombatFormation formation) => {};
	public event Action<CombatCharacter, ITargetedCombatAnimation> AttackedEvent = (CombatCharacter attacker, ITargetedCombatAnimation animation) => {};

	private IActionPicker _actionPicker;
	private ICombatCharacterVisuals _visuals;
	private List<ICombatAction> _actions = new List<ICombatAction>();
	private bool _isRanged;
	private bool _hasFrontRowAllies;
	private int _strength;

	public CombatCharacter(int maxHP, int strength, IActionPicker actionPicker, ICombatCharacterVisuals visuals, bool isRanged, string name)
	{
		MaxHP = maxHP;
		HP = maxHP;
		_strength = strength;
		_actionPicker = actionPicker;
		_visuals = visuals;
		_isRanged = isRanged;
		Name = name;
		CanActThisTurn = true;
	}

	public string Name { get; private set; }
	public int HP { get; private set; }
	public int MaxHP { get; private set; }
	public int Block { get; private set; }
	public bool IsPlayer { get; set; }
	public CombatFormation Formation { get; private set; }

	/// <summary>
	/// Reset to true at each turn start before BeginTurnEvent, so an effect can take the turn away.
	/// </summary>
	public bool CanActThisTurn { get; set; }

	public bool IsDead
	{
		get { return HP <= 0; }
	}

	/// <summary>
	/// A ranged fighter stands in the back row while a living melee ally stands in front of it.
	/// </summary>
	public bool InBackRow
	{
		get { return _isRanged && _hasFrontRowAllies; }
	}

	public int Strength
	{
		get { return _strength; }
		set
		{
			_strength = value;
			_visuals.UpdateStrength(_strength);
		}
	}

	/// <summary>
	/// Actions added before the real visuals exist get them here.
	/// </summary>
	public ICombatCharacterVisuals Visuals
	{
		get { return _visuals; }
		set
		{
			_visuals = value;
			UpdateActionVisuals();
		}
	}

	public void AddAction(ICombatAction action)
	{
		_actions.Add(action);
		_actionPicker.AddAction(action);
		action.SetOwnerVisuals(_visuals);
	}

	public ICombatAction GetActionByName(string name)
	{
		return _actions.Find(action => action.Name == name);
	}

	public void UpdateActionVisuals()
	{
		foreach (ICombatAction action in _actions)
		{
			action.SetOwnerVisuals(_visuals);
		}
	}

	public bool HasFirstStrikeCapability()
	{
		return _actions.Exists(action => action.IsFirstStrike());
	}

	public bool HasNonFirstStrikeCapability()
	{
		return _actions.Exists(action => !action.IsFirstStrike());
	}

	/// <summary>
	/// From the back row only ranged actions can be picked.
	/// </summary>
	public void BeginPickingAction(List<CombatCharacter> allies, List<CombatCharacter> enemies, CombatActionPicked callback)
	{
		_actionPicker.BeginPickingAction(_actions, allies, enemies, action => callback(action, this), InBackRow, this);
	}

	public void ActionPerformed()
	{
		PerformActionEvent();
	}

	/// <summary>
	/// Armour and other modifiers change the amount first, then block absorbs what it can and the
	/// rest comes off HP.
	/// </summary>
	public void Damage(int damage)
	{
		ModifyDamageEvent(ref damage);

		int blocked = Mathf.Max(0, Mathf.Min(Block, damage));
		if (blocked > 0)
		{
			Block -= blocked;
			_visuals.BlockDamage(blocked);
			_visuals.UpdateBlock(Block);
		}

		damage -= blocked;
		if (damage <= 0 || IsDead)
		{
			return;
		}

		HP = Mathf.Max(0, HP - damage);
		_visuals.HPDamage(damage);
		_visuals.UpdateHP(HP, MaxHP);
		DamagedEvent(damage);

		if (IsDead)
		{
			_visuals.Die();
			DiedEvent();
		}
	}

	public void Heal(int health)
	{
		int healed = Mathf.Min(health, MaxHP - HP);
		HP += healed;
		_visuals.Heal(healed);
		_visuals.UpdateHP(HP, MaxHP);
	}

	public void AddBlock(int block)
	{
		Block += block;
		_visuals.UpdateBlock(Block);
	}

	/// <summary>
	/// HP is kept, but never above the new maximum.
	/// </summary>
	public void UpdateMaxHP(int maxHP)
	{
		MaxHP = maxHP;
		HP = Mathf.Min(HP, MaxHP);
		_visuals.UpdateHP(HP, MaxHP);
	}

	/// <summary>
	/// A melee attack reached us; effects such as counters and traps answer the attacker.
	/// </summary>
	public void Attacked(CombatCharacter attacker, ITargetedCombatAnimation animation)
	{
		AttackedEvent(attacker, animation);
	}

	public void AddedToFormation(CombatFormation formation)
	{
		Formation = formation;
		AddedToFormationEvent(formation);
	}

	public void CheckIfWeHaveFrontRowAllies(List<CombatCharacter> allies)
	{
		_hasFrontRowAllies = allies.Exists(ally => !ally._isRanged && !ally.IsDead);
	}

	public void SetupAsAttacker(ICombatVisuals visuals)
	{
		CheckIfWeHaveFrontRowAllies(Formation.Characters);
		_visuals.SetupAsAttacker(this, InBackRow, visuals);
		_actionPicker.BeginCombat();
	}

	public void SetupAsDefender(ICombatVisuals visuals)
	{
		CheckIfWeHaveFrontRowAllies(Formation.Characters);
		_visuals.SetupAsDefender(this, InBackRow, visuals);
		_actionPicker.BeginCombat();
	}

	/// <summary>
	/// Rows are checked again, because melee allies may have fallen last turn.
	/// </summary>
	public void BeginTurn()
	{
		CheckIfWeHaveFrontRowAllies(Formation.Characters);
		CanActThisTurn = true;
		BeginTurnEvent();
	}

	/// <summary>
	/// Block lasts for the turn it was raised in (block given on entering combat lasts the first turn).
	/// </summary>
	public void CombatTurnEnded()
	{
		Block = 0;
		_visuals.UpdateBlock(Block);
		_visuals.CombatTurnEnded();
		_actionPicker.EndTurn();
	}

	public void CombatEnded()
	{
		_visuals.CombatEnded();
		_actionPicker.EndCombat();
	}

	/// <summary>
	/// The dead are taken off the field.
	/// </summary>
	public void Remove()
	{
		UnityEngine.Object.Destroy(_visuals.GetGameObject());
	}
}
