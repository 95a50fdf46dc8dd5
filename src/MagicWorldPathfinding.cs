/*
 * Finds tile paths for several kinds of travel, using five weight grids: ground with or without
 * beaches, roads, and water with or without beaches. UpdatePathfindingMaps must run before any
 * search. It stores the world map and classifies each tile by a fixed priority, writing a weight
 * into all five grids at once. Each public search chooses one grid and whether diagonal steps are
 * allowed, then runs the inherited CreateConnectingPath on it. Blocked cells hold -1, the same
 * value as SearchPoint.kImpassableWeight.
 */
using UnityEngine;
using System.Collections.Generic;

public class MagicWorldPathfinding : Pathfinding
{
    int[,] _groundWithNoBeachesAndFastRoads;
    int[,] _groundWithBeaches;
    int[,] _roads;
    int[,] _waterWithBeaches;
    int[,] _waterWithoutBeaches;
    WorldMap _map;

    /// <summary>
    /// All five grids share these bounds, so any coordinate outside them throws
    /// IndexOutOfRangeException when a tile is set.
    /// </summary>
    public MagicWorldPathfinding(int width, int height)
    {
        _groundWithNoBeachesAndFastRoads = new int[width, height];
        _groundWithBeaches = new int[width, height];
        _roads = new int[width, height];
        _waterWithBeaches = new int[width, height];
        _waterWithoutBeaches = new int[width, height];
    }

    public void Init()
    {
        FactoryRegistrationManager.RegisterPathfinder(this);
    }

    public void UpdatePathfindingMaps(WorldMap map)
    {
        _map = map;
        _map.ForEachInMap(UpdatePathfindingMapsForLocation);
    }

    /// <summary>
    /// Can also refresh a single tile after a change, but only after UpdatePathfindingMaps has
    /// stored a map.
    /// </summary>
    public void UpdatePathfindingMapsForLocation(int x, int y)
    {
        // The branch order decides overlaps: a building or road tile counts as road even if it is
        // also water, beach or evented, and evented applies only to tiles that match none of the
        // earlier checks.
        if(_map.IsBuilding(x, y) || _map.IsRoad(x, y))
        {
            SetupMapsAtRoad(x, y);
        }
        else if(_map.IsWater(x, y))
        {
            SetupMapsAtWater(x, y);
        }
        else if(_map.IsBeach(x, y))
        {
            SetupMapsAtBeach(x, y);
        }
        else if(_map.IsEvented(x, y))
        {
            SetupMapsAtEvented(x, y);
        }
        else
        {
            SetupMapsAtGround(x, y);
        }
    }

    void SetupMapsAtWater(int x, int y)
    {
        _groundWithNoBeachesAndFastRoads[x, y] = -1; 
        _groundWithBeaches[x, y] = -1; 
        _roads[x, y] = -1; 
        // Water weighs 30 in both water grids and is -1 on every ground and road grid.
        _waterWithBeaches[x, y] = 30;
        _waterWithoutBeaches[x, y] = 30;
    }

    void SetupMapsAtBeach(int x, int y)
    {
        _groundWithNoBeachesAndFastRoads[x, y] = -1; 
        _groundWithBeaches[x, y] = 30; 
        _roads[x, y] = -1; 
        _waterWithBeaches[x, y] = 30;
        // A beach is open to ground only in the beach grid and to water only in the with-beaches
        // grid.
        _waterWithoutBeaches[x, y] = -1;
    }

    void SetupMapsAtRoad(int x, int y)
    {
        // In the no-beach grid a road weighs 1, against 30 for plain ground and 60 for evented
        // tiles, while in the beach grid it weighs 15.
        _groundWithNoBeachesAndFastRoads[x, y] = 1; 
        _groundWithBeaches[x, y] = 15; 
        _roads[x, y] = 30;
        _waterWithBeaches[x, y] = -1;
        _waterWithoutBeaches[x, y] = -1;
    }

    void SetupMapsAtGround(int x, int y)
    {
        _groundWithNoBeachesAndFastRoads[x, y] = 30; 
        _groundWithBeaches[x, y] = 30; 
        _roads[x, y] = -1; 
        _waterWithBeaches[x, y] = -1;
        _waterWithoutBeaches[x, y] = -1;
    }

    void SetupMapsAtEvented(int x, int y)
    {
        // Evented tiles weigh 60, double plain ground, on both ground grids and are closed on the
        // road and water grids.
        _groundWithNoBeachesAndFastRoads[x, y] = 60; 
        _groundWithBeaches[x, y] = 60; 
        _roads[x, y] = -1; 
        _waterWithBeaches[x, y] = -1;
        _waterWithoutBeaches[x, y] = -1;
    }

    public List<Vector2> SearchForPathOnGroundWithNoBeaches(Vector2 startPos, Vector2 endPos)
    {
        // Only this search and the road search forbid diagonal steps; the beach and water searches
        // allow them.
        return SearchForPath(startPos, endPos, _groundWithNoBeachesAndFastRoads, false);
    }

    public List<Vector2> SearchForPathOnGroundWithBeaches(Vector2 startPos, Vector2 endPos)
    {
        return SearchForPath(startPos, endPos, _groundWithBeaches, true);
    }

    public List<Vector2> SearchForPathOnRoads(Vector2 startPos, Vector2 endPos)
    {
        return SearchForPath(startPos, endPos, _roads, false);
    }

    public List<Vector2> SearchForPathOnWaterWithBeaches(Vector2 startPos, Vector2 endPos)
    {
        return SearchForPath(startPos, endPos, _waterWithBeaches, true);
    }

    public List<Vector2> SearchForPathOnWaterWithoutBeaches(Vector2 startPos, Vector2 endPos)
    {
        return SearchForPath(startPos, endPos, _waterWithoutBeaches, true);
    }

    List<Vector2> SearchForPath(Vector2 startPos, Vector2 endPos, int[,] mapWeights, bool canDiagonal)
    {
        // The int cast truncates toward zero, so (3.7, 2.2) searches from tile (3, 2).
        SearchPoint startPoint = new SearchPoint((int)startPos.x, (int)startPos.y);
        SearchPoint endPoint = new SearchPoint((int)endPos.x, (int)endPos.y);
        List<SearchPoint> path = CreateConnectingPath(startPoint, endPoint, mapWeights, canDiagonal, 10000);
        List<Vector2> pathPoints = new List<Vector2>();
        // Keeps the order CreateConnectingPath returns, and an empty path gives an empty list.
        foreach(SearchPoint point in path)
        {
            pathPoints.Add(point.position);
        }
        return pathPoints;
    }
}
