/*
 * Display side of a building: Init receives cost, turns, type, state flags and name; later calls
 * mark building start, completion and remaining turns, and button clicks go out through a
 * registered delegate.
 */
using UnityEngine;

public interface IBuildingVisuals {
	void Init(int goldCost, int turnsToBuild, string buildingType, bool isBuilding, bool isBuilt, string name);
	void RegisterToButtonClickedEvent(BuildingVisualsSpace.ButtonClickedDelegate del);
	void BeginBuilding();
	void Built();
    void UpdateTurnsToBuild(int turnsToBuild);
}
