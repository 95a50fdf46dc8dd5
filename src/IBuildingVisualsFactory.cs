/// <summary>
/// Creates building visuals from cost, time, visuals name and state flags, and disposes of them.
/// </summary>
public interface IBuildingVisualsFactory {
	IBuildingVisuals CreateBuildingVisuals(int goldCost, int buildingTime, string visualsName, bool isBuilding, bool isBuilt);
	void DestroyBuildingVisuals(IBuildingVisuals visuals);
}
