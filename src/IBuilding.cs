/*
 * Contract for something built over several turns: it exposes visuals and a visuals name, an
 * affordability check and BeginBuilding, current and maximum building-time counters, a per-turn
 * EndTurn, built and building flags, reward and show or hide calls, and events for the start and
 * finish of building.
 */
using UnityEngine;

public interface IBuilding {
	IBuildingVisuals Visuals
	{
		get;
	}
	
	string VisualsName
	{
		get;
	}

	void RegisterForBuildingBeginBuildingEvent(BuildingSpace.BuildingBuiltDelegate del);
	void RegisterForBuildingFinishedBuildingEvent(BuildingSpace.BuildingBuiltDelegate del);
	
	bool CanAfford();
	void BeginBuilding();

    int GetMaxBuildingTime();
    int GetBuildingTime();
	
	void EndTurn();
	
	bool IsBuilt();
	bool IsBuilding();
	
	void AttemptToReward();
	
	void Show();
	void Hide();
}
