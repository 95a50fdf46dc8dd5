/*
 * Monster that each turn steps one tile along a ground path toward a single fixed target. It ends
 * its turn without moving when it cannot act, has no target, finds no path, already shares the
 * target's tile, or finds the next tile held by another character.
 */
using UnityEngine;

public class ChasingEnemyCharacter : MapCharacter
{
    private MapCharacter _target;

    public ChasingEnemyCharacter(TurnManager tm, MagicWorldPathfinding pathfinder, IMapCharacterVisuals visuals, CombatFormation combatFormation, MapCharacter target, WorldMap worldMap) : base(tm, TurnType.Monster, pathfinder, visuals, combatFormation, worldMap)
    {
        this._target = target;
    }

    protected override void TurnBegin()
    {
        if (!this._canAct || this._target == null)
        {
            this.EndTurn();
        }
        else
        {
            this._path = this._pathfinder.SearchForPathOnGroundWithBeaches(this.GraphPosition, this._target.GraphPosition);
            if (this._path.Count == 0)
            {
                this.EndTurn();
            }
            else
            {
                // Drops the first entry, which is the current tile; if nothing is left, the chaser
                // already stands on the target's tile.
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
        // Entering the target's tile is allowed so the chaser can reach it, while any other
        // occupant blocks the step. Only the blocked branch ends the turn here.
        if (gridBoxAtGridPosition.Occupant == null || gridBoxAtGridPosition.Occupant == this._target)
            this.Move(position);
        else
            this.EndTurn();
    }
}
