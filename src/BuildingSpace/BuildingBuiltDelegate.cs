/*
 * Signature for a callback that receives one IBuilding.
 */
namespace BuildingSpace {

    public delegate void BuildingBuiltDelegate(IBuilding building);
}
