using UnityEngine;
using BuildingVisualsSpace;

/// <summary>
/// A building that takes gold to build and a certain number of turns.
/// Childern can be set up to give benefits once built.
/// </summary>
public class GoldCostBuilding : IBuilding
{
	#region Fields

	#region Private

	/// <summary>
	/// Turns left to build; starts at _maxBuildingTime and counts down to zero, where the building
	/// is finished.
	/// </summary>
	private int _maxBuildingTime;
	private int _buildingTime;

	private bool _isBuilding;
	private bool _isBuilt;
	private bool _isRewarded;

	private int _goldCost;

	private string _visualsName;

	private InfluenceManager _influenceManager;

	private IBuildingVisuals _visuals;
	private IBuildingVisualsFactory _buildingFactory;

	#endregion

	#endregion

	#region Contructors

	public GoldCostBuilding(int maxBuildingTime, int goldCost, InfluenceManager influenceManager, string visualsName, IBuildingVisualsFactory buildingFactory)
	{
		_maxBuildingTime = maxBuildingTime;
		_buildingTime = _maxBuildingTime;

		_goldCost = goldCost;

		_influenceManager = influenceManager;
		_buildingFactory = buildingFactory;

		_visualsName = visualsName;
	}

	#endregion

	#region Events

	private event BuildingSpace.BuildingBuiltDelegate BuildingBeganBuildingEvent = delegate { };
	private event BuildingSpace.BuildingBuiltDelegate BuildingFinishedBuildingEvent = delegate { };

	#endregion

	#region Getters/Setters

	public string VisualsName { get { return _visualsName; } }
	public IBuildingVisuals Visuals { get { return _visuals; } }

	#endregion
	
	#region Functions

	#region Public

	/// <summary>
	/// Registers to the event of the building beginning to build.
	/// </summary>
	/// <param name="del">Function called when building begins building.</param>
	public void RegisterForBuildingBeginBuildingEvent(BuildingSpace.BuildingBuiltDelegate del)
	{
		BuildingBeganBuildingEvent += del;
	}

	/// <summary>
	/// Registers to the event of the building finishing building.
	/// </summary>
	/// <param name="del">Function called when building finishes building.</param>
	public void RegisterForBuildingFinishedBuildingEvent(BuildingSpace.BuildingBuiltDelegate del)
	{
		BuildingFinishedBuildingEvent += del;
	}

	/// <summary>
	/// Returns if the gold will cover the gold cost.
	/// </summary>
	/// <returns>True if can afford, false if can't.</returns>
	public bool CanAfford()
	{
		return _influenceManager.Gold >= _goldCost;
	}

	/// <summary>
	/// Start building.
	/// </summary>
	public void BeginBuilding()
	{
		if (_visuals != null)
		{
			_visuals.BeginBuilding();
		}

		// Gold is taken here without an affordability check, so callers check CanAfford first, as
		// VisualsClicked does.
		_isBuilding = true;

		_influenceManager.ModifyGold(-_goldCost);

		BuildingBeganBuildingEvent.Invoke(this);
	}

	// Cost specific

	/// <summary>
	/// Returns the number of turns the building takes to build.
	/// </summary>
	/// <returns>Number of turns to build.</returns>
	public int GetMaxBuildingTime()
	{
		return _maxBuildingTime;
	}

	/// <summary>
	/// Returns the number of turns left to build.
	/// </summary>
	/// <returns>Number of turns left.</returns>
	public int GetBuildingTime()
	{
		return _buildingTime;
	}

	/// <summary>
	/// Progress a turn for building.
	/// </summary>
	public void EndTurn()
	{
		// Turns only count down while building, and never below zero.
		if (_isBuilding && _buildingTime > 0)
		{
			AdvanceBuilding();
		}
	}

	/// <summary>
	/// Decreases the time before build is complete.
	/// </summary>
	private void AdvanceBuilding()
	{
		_buildingTime--;

		// Build runs before the visuals update, so the visuals get Built and then a count of zero.
		// Example: 3 turns to build finishes on the third EndTurn.
		if (_buildingTime == 0)
		{
			Build();
		}
		if (_visuals != null)
		{
			_visuals.UpdateTurnsToBuild(_buildingTime);
		}
	}

	/// <summary>
	/// When building is finished, set this object as built.
	/// </summary>
	private void Build()
	{
		_isBuilt = true;
		_isBuilding = false;
		if (_visuals != null)
		{
			_visuals.Built();
		}

		BuildingFinishedBuildingEvent.Invoke(this);
	}

	// Reward specific

	/// <summary>
	/// If we've built and haven't given reward, give reward.
	/// </summary>
	public void AttemptToReward()
	{
		// A finished building does not reward by itself; the reward is given on the first call
		// after it is built and never again.
		if(_isBuilt && !_isRewarded)
		{
			Reward();
		}
	}

	/// <summary>
	/// Can be overwritten for each type of building. Gives bonus.
	/// </summary>
	protected virtual void Reward()
	{
		// Overrides must call this base so the flag is set and the bonus is not given twice.
		_isRewarded = true;
	}

	#endregion

	#region Getters/Setters

	/// <summary>
	/// Returns this building's gold cost.
	/// </summary>
	/// <returns>This building's gold cost.</returns>
	public int GetGoldCost()
	{
		return _goldCost;
	}

	/// <summary>
	/// Returns if the building's finished.
	/// </summary>
	/// <returns></returns>
	public bool IsBuilt()
	{
		return _isBuilt;
	}

	/// <summary>
	/// Returns if the building's being built.
	/// </summary>
	/// <returns></returns>
	public bool IsBuilding()
	{
		return _isBuilding;
	}

	public void Show()
	{
		// The visuals are built from the current state (cost, turns left, flags), so a building
		// shown mid-build shows its progress.
		_visuals = _buildingFactory.CreateBuildingVisuals(_goldCost, _buildingTime, _visualsName, _isBuilding, _isBuilt);
		_visuals.RegisterToButtonClickedEvent(VisualsClicked);
	}
	
	private void VisualsClicked()
	{
		// Only an affordable building that has not been started can begin, so gold is taken once.
		if(CanAfford() && !_isBuilt && !_isBuilding)
		{
			BeginBuilding();
		}
	}

	public void Hide()
	{
		// After Hide, _visuals is null; the methods that touch it check for null.
		_buildingFactory.DestroyBuildingVisuals(_visuals);
		_visuals = null;
	}

	#endregion

	#endregion
}
