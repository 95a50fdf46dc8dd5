/*
 * Tracks the sorcerer's fire, earth and water mana, plus any external mana sources added later.
 * Each generation call produces one unit: DecisionMaker chooses among parallel weight and delegate
 * lists, and a consumed soul triggers ManaGenerationRate such calls. Every count change passes
 * through a private setter, which clamps at zero, raises overspend and change events and updates
 * the visuals. Random spending keeps drawing type indexes until it finds one with mana. The
 * constructor seeds eight units without doobers and registers the system with
 * ActionPurchaserFactory.
 */
using UnityEngine;
using System.Collections.Generic;

public class SorcererManaSystem : ISorcererManaSystem
{
	/// <summary>
	/// Units generated at construction, split among the types by
	/// DecisionMaker.MakeWeightedDecision.
	/// </summary>
	private const int kStartingMana = 8;
	private ISorcererManaSystemVisuals _visuals;
	
	/// <summary>
	/// Parallel lists where weight i belongs to delegate i: fire, earth and water first, then one
	/// pair per external source from AddExternalManaType.
	/// </summary>
	private List<int> _manaWeights = new List<int>();
	private List<DecisionMaker.DecisionDelegate> _manaDelegates = new List<DecisionMaker.DecisionDelegate>();
	
	private Vector2 _dooberPosition;
	/// <summary>
	/// When true, generation changes counts without spawning doobers; it is set only around the
	/// seeding loop.
	/// </summary>
	private bool _skipDoober = false;
	
	private int _fireMana;
	private int _earthMana;
	private int _waterMana;
	
	private List<IManaSource> _additionalManaSources = new List<IManaSource>();
	
	public event ISorcererManaSystemSpace.ManaChangedDelegate FireManaChangedEvent = delegate(int a) {};
	public event ISorcererManaSystemSpace.ManaChangedDelegate EarthManaChangedEvent = delegate(int a) {};
	public event ISorcererManaSystemSpace.ManaChangedDelegate WaterManaChangedEvent = delegate(int a) {};
	
	public event System.Action<int> OverspentManaEvent = delegate (int a) {};
	
	public SorcererManaSystem(ISorcererManaSystemVisuals visuals)
	{
		_visuals = visuals;
		
		ManaGenerationRate = 1;
		
		_manaWeights.Add(1);
		_manaWeights.Add(1);
		_manaWeights.Add(1);
		_manaDelegates.Add(GenerateFire);
		_manaDelegates.Add(GenerateEarth);
		_manaDelegates.Add(GenerateWater);
		AllowsOverspending = false;

		_skipDoober = true;
		for (int i = 0; i < kStartingMana; i++)
		{
			GenerateMana(new Vector2(0, 0));
		}
		_skipDoober = false;
		ActionPurchaserFactory.RegisterSorcererManaSystem(this);
	}
	
	public ISorcererManaSystemVisuals Visuals
	{
		get
		{
			return _visuals;
		}
	}
	
	public bool AllowsOverspending { get; set; }
	
	public int ManaGenerationRate { get; private set; }
	
	public int FireMana
	{
		get
		{
			return _fireMana;
		}
		// Stores the clamped value, but the events use the raw one. With 2 fire, spending 5 gives
		// value -3: _fireMana becomes 0, OverspentManaEvent gets 3, FireManaChangedEvent and
		// AddFireMana get -5 rather than -2, and the counter shows 0. AllowsOverspending is not
		// consulted here.
		private set
		{
			int before = _fireMana;
			_fireMana = Mathf.Max(value, 0);
			
			if (value < 0)
				OverspentManaEvent(Mathf.Abs(value));
			FireManaChangedEvent(value - before);
			
			_visuals.UpdateFireMana(_fireMana);
			_visuals.AddFireMana(value - before);
		}
	}
	
	public int EarthMana
	{
		get
		{
			return _earthMana;
		}
		private set
		{
			int before = _earthMana;
			_earthMana = Mathf.Max(value, 0);
			
			if (value < 0)
				OverspentManaEvent(Mathf.Abs(value));
			EarthManaChangedEvent(value - before);
			
			_visuals.UpdateEarthMana(_earthMana);
			_visuals.AddEarthMana(value - before);
		}
	}
	
	public int WaterMana
	{
		get
		{
			return _waterMana;
		}
		private set
		{
			int before = _waterMana;
			_waterMana = Mathf.Max(value, 0);
			
			if (value < 0)
				OverspentManaEvent(Mathf.Abs(value));
			WaterManaChangedEvent(value - before);
			
			_visuals.UpdateWaterMana(_waterMana);
			_visuals.AddWaterMana(value - before);
		}
	}
	
	/// <summary>
	/// Goes through the setters, so events and visuals fire; with 4 fire, FireManaChangedEvent
	/// receives -4.
	/// </summary>
	public void Clear()
	{
		FireMana = 0;
		EarthMana = 0;
		WaterMana = 0;
		foreach (IManaSource source in _additionalManaSources)
		{
			source.Clear();
		}
	}
	
	/// <summary>
	/// Spawns one doober per added unit from dooberPos to the icon; zero or negative amounts spawn
	/// none.
	/// </summary>
	public void AddFireMana (int added, Vector2 dooberPos)
	{
		FireMana += added;
		
		for (int i = 0; i < added; i++) {
			_visuals.CreateFireDoober(dooberPos, true);
		}
	}
	
	public void AddEarthMana (int added, Vector2 dooberPos)
	{
		EarthMana += added;
		
		for (int i = 0; i < added; i++) {
			_visuals.CreateEarthDoober(dooberPos, true);
		}
	}
	
	public void AddWaterMana (int added, Vector2 dooberPos)
	{
		WaterMana += added;
		
		for (int i = 0; i < added; i++) {
			_visuals.CreateWaterDoober(dooberPos, true);
		}
	}
	
	public void AddFireMana (int added)
	{
		FireMana += added;
	}
	
	public void AddEarthMana (int added)
	{
		EarthMana += added;
	}
	
	public void AddWaterMana (int added)
	{
		WaterMana += added;
	}
	
	public void IncreaseGenerationRate ()
	{
		ManaGenerationRate ++;	
	}
	
	/// <summary>
	/// The rate starts at 1 and rises by 1 per IncreaseGenerationRate, so at rate 3 one soul gives
	/// three separate weighted choices.
	/// </summary>
	public void GenerateSoulConsumedMana (Vector2 startPosition)
	{
		for (int i = 0; i < ManaGenerationRate; i++)
		{
			GenerateMana(startPosition);	
		}
	}
	
	/// <summary>
	/// The position is stored and pushed to external sources before the decision, because the
	/// chosen delegate reads it when spawning its doober.
	/// </summary>
	public void GenerateMana (Vector2 startPosition)
	{
		_dooberPosition = startPosition;
		
		foreach (IManaSource source in _additionalManaSources)
		{
			source.SetDooberPosition(_dooberPosition);
		}
		
		DecisionMaker.MakeWeightedDecision(_manaWeights, _manaDelegates);
	}
	
	/// <summary>
	/// Spends one unit at a time; once nothing is left, each remaining call returns without effect.
	/// </summary>
	public void SpendRandomMana(int manaToSpend, Vector3 endPosition = default(Vector3))
	{
		for (int i = 0; i < manaToSpend; i++)
		{
			SpendRandomMana(endPosition);
		}
	}
	
	/// <summary>
	/// Indexes 0 to 2 are fire, earth and water, and 3 onward are external sources; the int Range
	/// excludes its upper bound. An empty choice recurses, so with only water left, draws of 0 or 1
	/// retry until 2 comes up.
	/// </summary>
	private void SpendRandomMana(Vector3 endPosition)
	{
		if (!HasAnyMana())
			return;
		
		int manaIndexToSpend = Random.Range(0, 3 + _additionalManaSources.Count);
		
		if (!CanSpendRandomMana(manaIndexToSpend))
		{
			SpendRandomMana(endPosition);
		}
		else
		{
			if (manaIndexToSpend == 0)
			{
				SpendFireMana(1, endPosition);
			}
			else if (manaIndexToSpend == 1)
			{
				SpendEarthMana(1, endPosition);
			}
			else if (manaIndexToSpend == 2)
			{
				SpendWaterMana(1, endPosition);
			}
			else
			{
				_additionalManaSources[manaIndexToSpend - 3].SpendMana(1, endPosition);
			}
		}
	}
	
	private bool HasAnyMana()
	{
		bool hasAdditional = false;
		foreach (IManaSource source in _additionalManaSources)
		{
			if (source.HasAnyMana())
			{
				hasAdditional = true;
			}
		}
		return (FireMana > 0 || EarthMana > 0 || WaterMana > 0 || hasAdditional);
	}
	
	private bool CanSpendRandomMana(int randomValue)
	{
		if (randomValue == 0)
			return FireMana > 0;
		else if (randomValue == 1)
			return EarthMana > 0;
		else if (randomValue == 2)
			return WaterMana > 0;
		else 
			return _additionalManaSources[randomValue - 3].HasAnyMana();
	}
	
	// Generate 1 fire mana
	private void GenerateFire()
	{
		AddFireMana(1);
		if (!_skipDoober)
			_visuals.CreateFireDoober(_dooberPosition, true);
	}
	
	// Generate 1 earth mana
	private void GenerateEarth()
	{
		AddEarthMana(1);
		if (!_skipDoober)
			_visuals.CreateEarthDoober(_dooberPosition, true);
	}
	
	// Generate 1 water mana
	private void GenerateWater()
	{
		AddWaterMana(1);
		if (!_skipDoober)
			_visuals.CreateWaterDoober(_dooberPosition, true);
	}
	
	/// <summary>
	/// Goes through the setter, so overspending clamps to zero; doobers spawn only for a non-zero
	/// endPosition, and the visuals then start each one at the fire icon.
	/// </summary>
	public void SpendFireMana (int spent, Vector3 endPosition = default(Vector3))
	{		
		FireMana -= spent;
		
		if (endPosition != Vector3.zero)
		{
			for (int i = 0; i < spent; i++)
			{
				_visuals.CreateFireDoober(Vector3.zero, false, endPosition);
			}
		}
	}
	
	public void SpendEarthMana (int spent, Vector3 endPosition = default(Vector3))
	{	
		EarthMana -= spent;
		
		if (endPosition != Vector3.zero)
		{
			for (int i = 0; i < spent; i++)
			{
				_visuals.CreateEarthDoober(Vector3.zero, false, endPosition);
			}
		}
	}
	
	public void SpendWaterMana (int spent, Vector3 endPosition = default(Vector3))
	{		
		WaterMana -= spent;
		
		if (endPosition != Vector3.zero)
		{
			for (int i = 0; i < spent; i++)
			{
				_visuals.CreateWaterDoober(Vector3.zero, false, endPosition);
			}
		}
	}
	
	/// <summary>
	/// The new source gets weight 1 and joins both generation and random spending, at spend index 3
	/// plus its list position.
	/// </summary>
	public void AddExternalManaType(IManaSource manaType)
	{
		_manaWeights.Add(1);
		_manaDelegates.Add(manaType.GetGenerationDelegate());
		_additionalManaSources.Add(manaType);
	}
}
