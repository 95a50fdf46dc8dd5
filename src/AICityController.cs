/*
 * An automated city that ends its turn right after the base turn start, and can extend a road
 * toward OtherCities[1].
 */
using System.Collections.Generic;
using UnityEngine;

public class AICityController : CityController {

    public AICityController(TurnManager tm, WorldMap map, MagicWorldPathfinding pathfinding) : base(tm, map, pathfinding) {

    }

    
    protected override void TurnBegin() {
        base.TurnBegin();
        // Ending the turn here leaves this city no actions beyond the base setup.
        EndTurn();
    }

    private bool HasRoadToClosestCity() {
        List<Vector2> path = Pathfinder.SearchForPathOnRoads(GraphPosition, OtherCities[1].GraphPosition);
        return path.Count > 0;
    }

    public void BuildRoadToClosestCity() {
        List<Vector2> path = Pathfinder.SearchForPathOnGroundWithNoBeaches(GraphPosition, OtherCities[1].GraphPosition);

        // Paths shorter than two nodes are skipped.
        if (path.Count > 1) {
            foreach (Vector2 node in path) {
                int row = (int)node.x;
                int col = (int)node.y;

                if (!GetWorldMap().IsBuilding(row, col) && !GetWorldMap().IsRoad(row, col)) {
                    BuildRoad(node);
                    // Only the first free tile gets a road, so repeated calls extend it one tile
                    // at a time.
                    break;
                }
            }
        }

    }
}
