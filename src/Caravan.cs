/*
 * Moves a neutral NPC one road tile per turn between a home city and a destination city, starting
 * at home. When no further step exists, it reports arrival if it stands on its current target and
 * reverses direction otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class Caravan : MWCharacterController
{
    private CityController _destination;
    private CityController _startingCity;
    private bool _headingHome;

    public Caravan(TurnManager tm, MagicWorldPathfinding pathfinder, CityController starting, CityController destination) : base(tm, TurnType.NuetralNPC, pathfinder)
    {
        this._startingCity = starting;
        this._destination = destination;
        // Places the caravan on the home city's tile without animating a move.
        this.Teleport(this._startingCity.GraphPosition);
    }

    protected override void TurnBegin()
    {
        if (this._headingHome)
            this.MoveTowardsHome();
        else
            this.MoveTowardsDestination();
        // The turn always ends after one attempt, whether or not the caravan moved.
        this.EndTurn();
    }

    private void MoveTowardsHome()
    {
        List<Vector2> path = this.Pathfinder.SearchForPathOnRoads(this.GraphPosition, this._startingCity.GraphPosition);
        // The first entry of the search result is taken to be the current tile, so index 1 is the
        // next step; fewer than two entries means there is no step.
        if (path.Count > 1)
            this.Move(path[1]);
        else
            this.ResolveDidNotMove();
    }

    private void MoveTowardsDestination()
    {
        List<Vector2> path = this.Pathfinder.SearchForPathOnRoads(this.GraphPosition, this._destination.GraphPosition);
        if (path.Count > 1)
            this.Move(path[1]);
        else
            this.ResolveDidNotMove();
    }

    private void ResolveDidNotMove()
    {
        // Example: a caravan heading to the destination and standing on it calls
        // ArrivedAtDestination; standing elsewhere with no road path flips the heading, so the
        // next turn tries home.
        if (this._headingHome && this.GraphPosition == this._startingCity.GraphPosition)
            this.ArrivedAtHome();
        else if (!this._headingHome && this.GraphPosition == this._destination.GraphPosition)
            this.ArrivedAtDestination();
        else
            this._headingHome = !this._headingHome;
    }

    private void ArrivedAtHome()
    {
    }

    private void ArrivedAtDestination()
    {
    }
}
