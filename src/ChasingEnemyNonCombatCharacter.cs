/*
 * Monster that chases one fixed target tile by tile but never starts combat. When it enters an
 * occupied tile, an injected delegate decides what happens. The delegate receives the mover, the
 * other occupant and the continuation callback, and it must call that callback itself for the
 * occupation to finish.
 */
using System;
using UnityEngine;

public class ChasingEnemyNonCombatCharacter : MapCharacter
{
    private MapCharacter _target;
    private Action<MapCharacter, MapCharacter, Action> _enterSquareDelegate;

    public ChasingEnemyNonCombatCharacter(TurnManager tm, MagicWorldPathfinding pathfinder, IMapCharacterVisuals visuals, CombatFormation formation, MapCharacter target, Action<MapCharacter, MapCharacter, Action> enterSquareDelegate, WorldMap worldMap) : base(tm, TurnType.Monster, pathfinder, visuals, formation, worldMap)
    {
        this._target = target;
        this._enterSquareDelegate = enterSquareDelegate;
    }

    protected override void TurnBegin()
    {
        if (!this._canAct)
        {
            this.EndTurn();
        }
        else
        {
            // The path is recomputed every turn, so the chase follows the target as it moves.
            this._path = this._pathfinder.SearchForPathOnGroundWithBeaches(this.GraphPosition, this._target.GraphPosition);
            if (this._path.Count == 0)
            {
                this.EndTurn();
            }
            else
            {
                // The first entry of the path is the current tile; removing it leaves the next
                // step at index 0.
                this._path.RemoveAt(0);
                if (this._path.Count != 0)
                    this.AttemptMove(this._path[0]);
                else
                    this.EndTurn();
            }
        }
    }

    private void AttemptMove(Vector2 position)
    {
        IGridBox gridBoxAtGridPosition = Grid.GetGridBoxAtGridPosition((int)position.x, (int)position.y);
        // An empty tile or the target's tile is entered; any other occupant ends the turn without
        // a move.
        if (gridBoxAtGridPosition.Occupant == null || gridBoxAtGridPosition.Occupant == this._target)
            this.Move(position);
        else
            this.EndTurn();
    }

    public override void EnterOccupiedSpace(MapCharacter otherOccupant, Action finishedOccupation)
    {
        // With no delegate, the occupation finishes at once, as in the base class.
        if (this._enterSquareDelegate != null)
            this._enterSquareDelegate((MapCharacter)this, otherOccupant, finishedOccupation);
        else
            finishedOccupation();
    }

    public override bool DoesEnterCombat()
    {
        return false;
    }
}
