/*
 * Monster that each turn asks a supplied callback for candidate targets, chases the closest one a
 * single tile along a ground path, and never starts combat. The target is chosen again every turn,
 * so it can switch as characters move. Entering an occupied tile runs an optional delegate that
 * sees only the mover and the occupant. The continuation is then called here unless the character
 * has been destroyed in the meantime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ChasingMultiTargetEnemyCharacter : MapCharacter
{
    private ChasingMultiTargetEnemyCharacter.GetTargetsDelegate _getTargetsCall;
    /// <summary>
    /// Holds the last chosen target and is overwritten each turn before use; AttemptMove reads it
    /// to let the chaser enter that target's tile.
    /// </summary>
    private MapCharacter _target;
    private ChasingMultiTargetEnemyCharacter.EnterSquareDelegate _enterSquareDelegate;

    public ChasingMultiTargetEnemyCharacter(TurnManager tm, MagicWorldPathfinding pathfinder, IMapCharacterVisuals visuals, CombatFormation combatFormation, WorldMap worldMap, ChasingMultiTargetEnemyCharacter.GetTargetsDelegate getTargetsCall, ChasingMultiTargetEnemyCharacter.EnterSquareDelegate enterSquareDelegate = null) : base(tm, TurnType.Monster, pathfinder, visuals, combatFormation, worldMap)
    {
        this._getTargetsCall = getTargetsCall;
        // Optional; when null, entering an occupied tile just runs the callback.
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
            List<MapCharacter> targets = this._getTargetsCall();
            // An empty list means there is nothing to chase, so the turn ends without a move.
            if (targets.Count == 0)
            {
                this.EndTurn();
            }
            else
            {
                // The nearest by straight-line distance on the grid is the target. First() is safe
                // because the list is non-empty here.
                this._target = targets.OrderBy<MapCharacter, float>((Func<MapCharacter, float>)(c => (c.GraphPosition - this.GraphPosition).magnitude)).First<MapCharacter>();
                this._path = this._pathfinder.SearchForPathOnGroundWithBeaches(this.GraphPosition, this._target.GraphPosition);
                if (this._path.Count == 0)
                {
                    this.EndTurn();
                }
                else
                {
                    // Drops the current tile from the front of the path.
                    this._path.RemoveAt(0);
                    if (this._path.Count != 0)
                        this.AttemptMove(this._path[0]);
                    else
                        this.EndTurn();
                }
            }
        }
    }

    public override bool DoesEnterCombat()
    {
        return false;
    }

    public override void EnterOccupiedSpace(MapCharacter otherOccupant, Action callback)
    {
        if (this._enterSquareDelegate != null)
            this._enterSquareDelegate((MapCharacter)this, otherOccupant);
        // Checked after the delegate, so a character destroyed during the delegate does not go on
        // to call the continuation.
        if (this._destroyed)
            return;
        callback();
    }

    private void AttemptMove(Vector2 position)
    {
        IGridBox gridBoxAtGridPosition = Grid.GetGridBoxAtGridPosition((int)position.x, (int)position.y);
        if (gridBoxAtGridPosition.Occupant == null || gridBoxAtGridPosition.Occupant == this._target)
            this.Move(position);
        else
            this.EndTurn();
    }

    /// <summary>
    /// Called once per turn while the character can act; the returned list is read for Count, so it
    /// must not be null.
    /// </summary>
    public delegate List<MapCharacter> GetTargetsDelegate();

    public delegate void EnterSquareDelegate(MapCharacter mover, MapCharacter target);
}
