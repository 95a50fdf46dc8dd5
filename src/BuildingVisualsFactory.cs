/*
 * Creates a building entry by instantiating the "UI/AvailableBuilding" prefab and running Init on
 * its AvailableBuildingVisuals, and destroys an entry through its GameObject.
 */
using UnityEngine;

public class BuildingVisualsFactory : IBuildingVisualsFactory
{
    public IBuildingVisuals CreateBuildingVisuals(int goldCost, int buildingTime, string visualsName, bool isBuilding, bool isBuilt)
    {
        GameObject visuals = Object.Instantiate(Resources.Load("UI/AvailableBuilding")) as GameObject;

        AvailableBuildingVisuals available = visuals.GetComponent<AvailableBuildingVisuals>();
        // visualsName is used both as the art type to load and as the hover text.
        available.Init(goldCost, buildingTime, visualsName, isBuilding, isBuilt, visualsName);

        return available;
    }

    public void DestroyBuildingVisuals(IBuildingVisuals visuals)
    {
        // The as-cast gives null unless the visuals passed in are an AvailableBuildingVisuals.
        AvailableBuildingVisuals available = visuals as AvailableBuildingVisuals;

        Object.Destroy(available.gameObject);
    }
}
