/*
 * Builds each building type through static creator methods. Each method passes fixed numbers, the
 * shared static services and one shared visuals factory into that building's constructor. The
 * static service fields are read each time a creator runs, so they must be assigned before any
 * Create call, or a null service is passed into the building. CreateBuilding maps an enum value to
 * its creator.
 */
using UnityEngine;

public class BuildingFactory : MonoBehaviour {    
    public enum BuildingType
    {
        ShrineOfFire, ShrineOfEarth, ShrineOfWater, ArcaneSmith, Spellcrafter, Mine, Skullstatue
    }

    /// <summary>
    /// A single visuals factory instance is created with the class and shared by every building
    /// made here.
    /// </summary>
    private static BuildingVisualsFactory _buildingVisualsFactory = new BuildingVisualsFactory();

    public static InfluenceManager _influenceManager;
    public static SorcererManaSystem _manaSystem;
    public static SorcererLevelUpSystem _levelUpSystem;
    public static NotorietyManager _notorietyManager;

    public static IBuilding CreateShrineOfFire()
    {
        // The three shrines differ only in which of the three leading integer arguments is 7 and
        // in the visuals name.
        return new ManaShrine(_manaSystem, 7, 0,0, 3, 50, _influenceManager, "ShrineOfFire", _buildingVisualsFactory);
    }

    public static IBuilding CreateShrineOfEarth()
    {
        return new ManaShrine(_manaSystem, 0, 7, 0, 3, 50, _influenceManager, "ShrineOfEarth", _buildingVisualsFactory);
    }

    public static IBuilding CreateShrineOfWater()
    {
        return new ManaShrine(_manaSystem, 0, 0,7, 3, 50, _influenceManager, "ShrineOfWater", _buildingVisualsFactory);
    }

    public static IBuilding CreateArcaneSmith()
    {
        // Going by the ArcaneSmith constructor, 3 is the number of turns to build and 50 the gold
        // cost.
        return new ArcaneSmith(_levelUpSystem, 3, 50, _influenceManager, "ArcaneSmith", _buildingVisualsFactory);
    }

    public static IBuilding CreateSpellcrafter()
    {
        return new Spellcrafter(_levelUpSystem, 3, 50, _influenceManager, "Spellcrafter", _buildingVisualsFactory);
    }

    public static IBuilding CreateMine()
    {
        return new MineBuilding(1, 3, 50, _influenceManager, "Mine", _buildingVisualsFactory);
    }

    public static IBuilding CreateSkullstatue()
    {
        return new Skullstatue(_notorietyManager, 50, 3, 50, _influenceManager, "Skullstatue", _buildingVisualsFactory);
    }

    public static IBuilding CreateBuilding(BuildingType type)
    {
        switch (type)
        {
            case BuildingType.ShrineOfFire: return CreateShrineOfFire();
            case BuildingType.ShrineOfEarth: return CreateShrineOfEarth();
            case BuildingType.ShrineOfWater: return CreateShrineOfWater();
            case BuildingType.ArcaneSmith: return CreateArcaneSmith();
            case BuildingType.Spellcrafter: return CreateSpellcrafter();
            case BuildingType.Mine: return CreateMine();
            case BuildingType.Skullstatue: return CreateSkullstatue();
            // Any enum value without a case here is logged as an error and produces null, so
            // callers must check the result.
            default: 
                Debug.LogError("Building type not including in Building factory. Add " + type + " to CreateBuilding function."); 
                return null;
        }
    }
}
