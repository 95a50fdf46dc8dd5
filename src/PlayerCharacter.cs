/*
 * Player-controlled map character that walks a multi-tile path one tile at a time. PathTo computes
 * the path, pauses grid path updating and takes the first step. Later steps come from Update, each
 * one 0.07 seconds after the previous move has finished. The start of combat, the start of a world
 * event or an enemy spawn clears the path and resumes grid updating. Every position change plays a
 * step sound and activates map tiles within 6.1 of the new tile.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCharacter : MapCharacter
{
    private const float kLightRange = 6.1f;
    private bool _isMyTurn;
    private WorldMap _worldMap;
    private ISFXAudioManager _audioManager;
    private TurnManager _tm;
    private bool _canMove;
    private bool _waiting;

    public PlayerCharacter(TurnManager tm, MagicWorldPathfinding pathfinder, IMapCharacterVisuals visuals, CombatFormation combatFormation, WorldMap worldMap, ISFXAudioManager audioManager) : base(tm, TurnType.Player, pathfinder, visuals, combatFormation, worldMap)
    {
        this._worldMap = worldMap;
        this._audioManager = audioManager;
        this._tm = tm;
        combatFormation.CombatStartedEvent += (CombatFormation.CombatStartedDelegate)(throwaway => this.CancelPathMovement());
        WorldEventsManager.EventBeganEvent += new Action(this.CancelPathMovement);
    }

    public void SetNotorietyManager(NotorietyManager nm)
    {
        nm.EnemySpawnEvent += (NotorietyEventManager.EnemySpawnDelegate)(() => this.CancelPathMovement());
    }

    public void AllowMovement()
    {
        Debug.Log((object)"Allow Movement");
        // Until this is called, PathTo does nothing.
        this._canMove = true;
    }

    private void CancelPathMovement()
    {
        this._path.Clear();
        Grid.ContinuePathUpdating();
    }

    protected override void TurnBegin()
    {
        this._isMyTurn = true;
        // Set before the base call because the base may end the turn at once, which resets the
        // flag to false.
        base.TurnBegin();
    }

    public override void EndTurn()
    {
        this._isMyTurn = false;
        base.EndTurn();
    }

    public void PathTo(Vector2 endPosition)
    {
        if (!this._canMove)
            return;
        // A path requested outside the player's turn switches the turn to the player first.
        if (!this._isMyTurn)
            this._tm.ForceTurnTypeTo(TurnType.Player);
        this._path = this._pathfinder.SearchForPathOnGroundWithBeaches(this.GraphPosition, endPosition);
        if (this._path.Count == 0)
            return;
        Grid.StopPathUpdating();
        // Removes the current tile; a path that held only that tile means the destination is where
        // the player already stands, so updating resumes and nothing moves.
        this._path.RemoveAt(0);
        if (this._path.Count == 0)
        {
            Grid.ContinuePathUpdating();
            return;
        }
        this.UpdatePath();
    }

    public override void Update(float deltaTime)
    {
        if (!this._isMyTurn || this._isMoving || this._path.Count == 0 || this._waiting)
            return;
        // _waiting stops later frames from scheduling a second step while one is already pending.
        this._waiting = true;
        Delayer.DelayAction((Action)(() => this.UpdatePath()), 0.07f);
    }

    public List<Vector2> GetPathToPoint(Vector2 endPosition)
    {
        return this._pathfinder.SearchForPathOnGroundWithBeaches(this.GraphPosition, endPosition);
    }

    private void UpdatePath()
    {
        this._waiting = false;
        // Combat, an event or a spawn may have cleared the path while the step waited.
        if (this._path.Count == 0)
            return;
        Vector2 newPosition = this._path[0];
        this._path.RemoveAt(0);
        this.Move(newPosition);
        if (this._path.Count != 0)
            return;
        // Grid updating resumes only once the final step has started.
        Grid.ContinuePathUpdating();
    }

    protected override void ChangePosition(Vector2 toPosition, bool canEndTurn)
    {
        base.ChangePosition(toPosition, canEndTurn);
        this._audioManager.Play("Step");
        // Runs for teleports as well as moves, since both go through ChangePosition.
        this._worldMap.ActivateTilesNearPosition((int)toPosition.x, (int)toPosition.y, 6.1f);
    }
}
