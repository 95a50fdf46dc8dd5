/*
 * Builds and shows the spell list panel. For each element it creates a column of SpellListOption
 * rows from active and available spells, stacks them downward from that element's start transform,
 * and draws a line on every row except the column's last. Setting options again destroys the
 * previous rows first. The panel slides between a hidden and a visible x with a tweener that
 * Update applies every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpellListVisuals : MonoBehaviour, ISpellListVisuals {

	public SpellListOption _optionPrefab;

	public int _yOffset = -20;
	
	public Transform _fireStartPosition;
	public Transform _waterStartPosition;
	public Transform _earthStartPosition;
	
	private int _fireOptions = 0;
	private int _waterOptions = 0;
	private int _earthOptions = 0;
	
	public float _hiddenX = -145f;
	public float _visibleX = -165f;
	
	private SpellList _spellList;
	private List<SpellListOption> _spellOptions = new List<SpellListOption>();
	
	private Vector3Tweener _positionTweener;
	
	public float _tweenInTime = 1.0f;

	/// <summary>
	/// How many of each column's available spells are Accessible (clickable); the remaining ones
	/// are shown as Available.
	/// </summary>
	private int _spellsAvailable = 1;

	private delegate void CreateOptionDelegate(GameAction.IAction action, SpellListOption.OptionState state, bool hasLine);

	public void Start()
	{
		// Snaps to the hidden x first, then Hide creates the tweener that Update reads every
		// frame.
		transform.position = GetHiddenPosition();
		Hide();
	}

	public void ChangeNumberOfAvailableSpells( int spellsAvailable )
	{
		_spellsAvailable = spellsAvailable;
	}
	
	public void SetupOptions(List<GameAction.IAction> availableFireSpells, 
	                         List<GameAction.IAction> availableWaterSpells, 
	                         List<GameAction.IAction> availableEarthSpells, 
	                         List<GameAction.IAction> activeFireSpells, 
	                         List<GameAction.IAction> activeWaterSpells, 
	                         List<GameAction.IAction> activeEarthSpells, 
	                         SpellList spellList)
	{
		_spellList = spellList;
		// Rows and per-column counters are reset before rebuilding, so repeated setups don't stack
		// new rows below the old ones.
		ClearOptions();
		
		SetupActions(activeFireSpells, availableFireSpells, CreateFireOption);
		SetupActions(activeWaterSpells, availableWaterSpells, CreateWaterOption);
		SetupActions(activeEarthSpells, availableEarthSpells, CreateEarthOption);
	}
	
	private void ClearOptions()
	{
		foreach(SpellListOption option in _spellOptions)
		{
			Destroy(option.gameObject);
		}
		_spellOptions.Clear();
		
		_fireOptions = 0;
		_waterOptions = 0;
		_earthOptions = 0;
	}
	
	private void SetupActions(List<GameAction.IAction> activeActions, List<GameAction.IAction> availableActions, CreateOptionDelegate createOptionDelegate)
	{
		//first active ones
		for(int index = 0; index < activeActions.Count; ++index)
		{
			// Within a column the order is active, then Accessible, then Available, and hasLine is
			// true unless the row is the column's last. With 2 active, 3 available and
			// _spellsAvailable 1: both active rows get lines, the first available row is
			// Accessible with a line, then come two Available rows, and only the last has no line.
			createOptionDelegate(activeActions[index], SpellListOption.OptionState.Active, index < activeActions.Count -1 || availableActions.Count > 0);
		}
		
		//Next, add in accessible spells
		for(int index = 0; index < _spellsAvailable ; ++index)
		{
			// Guards columns that have fewer available spells than _spellsAvailable.
			if(availableActions.Count > index)
			{
				createOptionDelegate(availableActions[index], SpellListOption.OptionState.Accessible, availableActions.Count > index + 1);
			}
		}
		
		//Next unlocked ones
		for(int index = _spellsAvailable; index < availableActions.Count; ++index)
		{
			createOptionDelegate(availableActions[index], SpellListOption.OptionState.Available, index < availableActions.Count -1 );
		}
	}
	
	private void CreateFireOption(GameAction.IAction action, SpellListOption.OptionState state, bool hasLine)
	{
		SpellListOption option = CreateOption(action, state);
		// Each column keeps its own count, which becomes the row index and so sets the vertical
		// offset.
		PositionOption(_fireStartPosition, _fireOptions, option);
		++_fireOptions;
		
		if(hasLine)
			CreateBlackLine(option.transform);
	}
	
	private void CreateBlackLine(Transform lineParent)
	{
		GameObject prefab = Instantiate( Resources.Load("UI/BlackLine"), lineParent.position + new Vector3(0, 10f, 0), Quaternion.identity) as GameObject;
		// Parenting the line to the row means that destroying the row in ClearOptions removes its
		// line too.
		prefab.transform.parent = lineParent;
		
		prefab.renderer.material.color = new Color(0, 0, 0, .7f);
	}
	
	private void CreateWaterOption(GameAction.IAction action, SpellListOption.OptionState state, bool hasLine)
	{
		SpellListOption option = CreateOption(action, state);
		PositionOption(_waterStartPosition, _waterOptions, option);
		++_waterOptions;
		
		if(hasLine)
			CreateBlackLine(option.transform);
	}
	
	private void CreateEarthOption(GameAction.IAction action, SpellListOption.OptionState state, bool hasLine)
	{
		SpellListOption option = CreateOption(action, state);
		PositionOption(_earthStartPosition, _earthOptions, option);
		++_earthOptions;
		
		if(hasLine)
			CreateBlackLine(option.transform);
	}
	
	private SpellListOption CreateOption(GameAction.IAction action, SpellListOption.OptionState state)
	{
		GameObject prefab = Instantiate(_optionPrefab.gameObject) as GameObject;
		SpellListOption option = prefab.GetComponent<SpellListOption>();
		option.Init(action, state, _spellList);
		
		_spellOptions.Add(option);
		return option;
	}
	
	private void PositionOption(Transform basePosition, int index, SpellListOption option)
	{
		// Row n sits n * _yOffset below the start, so with the default of -20 the third row is at
		// -40. Parenting to this panel makes the rows move with the slide tween.
		option.transform.position = basePosition.position + new Vector3(0, (_yOffset * index), 0);
		option.transform.parent = transform;
	}

	public void Hide()
	{
		_positionTweener = Tweener.Tween(transform.position, GetHiddenPosition(), _tweenInTime, TweenAlgorithms.TweenType.Linear);
	}
	
	public void Show()
	{
		_positionTweener = Tweener.Tween(transform.position, GetVisiblePosition(), _tweenInTime, TweenAlgorithms.TweenType.Linear);
	}
	
	private Vector3 GetHiddenPosition()
	{
		return new Vector3(_hiddenX, transform.position.y, transform.position.z);	
	}
	
	private Vector3 GetVisiblePosition()
	{
		return new Vector3(_visibleX, transform.position.y, transform.position.z);	
	}
	
	void Update()
	{
		_positionTweener.Update();
		transform.position = _positionTweener.GetValue();
	}

	public float GetXPosition()
	{
		// Returns the panel's right edge (x plus half its x scale), shifted right by a fixed 105.
		return transform.position.x + transform.localScale.x /2 + 105;
	}
}
