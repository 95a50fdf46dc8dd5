/*
 * Base class for characters on the turn-based map grid. Every position change goes through
 * ChangePosition, which updates GraphPosition, tells the old grid box it was left and the new box
 * that it is being entered, and shows or hides the visuals according to whether the new tile is
 * active. Move animates through the visuals and sets _isMoving until their callback clears it,
 * while Teleport skips the animation and passes canEndTurn false. StopActions and ContinueActions
 * control whether TurnBegin does anything besides ending the turn. Turn start and end are
 * announced through events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapCharacter : TurnBasedObject
{
    public const float kMoveTime = 0.3f;
    protected MagicWorldPathfinding _pathfinder;
    protected List<Vector2> _path;
    private WorldMap _worldMap;
    protected bool _isMoving;
    /// <summary>
    /// While false, TurnBegin ends the turn at once; the subclasses check it as well.
    /// </summary>
    protected bool _canAct = true;

    /// <summary>
    /// Initialised with empty handlers, so raising the events needs no subscribers.
    /// </summary>
    public event MapCharacter.TurnEndDelegate TurnEndEvent = () => { };

    public event Action TurnBeganEvent = () => { };

    public MapCharacter(TurnManager tm, TurnType turnType, MagicWorldPathfinding pathfinder, IMapCharacterVisuals visuals, CombatFormation combatFormation, WorldMap worldMap) : base(tm, turnType)
    {
        this._pathfinder = pathfinder;
        this._path = new List<Vector2>();
        this.Visuals = visuals;
        this.Formation = combatFormation;
        this._worldMap = worldMap;
    }

    public CombatFormation Formation { get; private set; }

    public IMapCharacterVisuals Visuals { get; private set; }

    public void StopActions()
    {
        this._canAct = false;
    }

    public void ContinueActions()
    {
        this._canAct = true;
    }

    public virtual bool DoesEnterCombat()
    {
        return true;
    }

    public virtual void EnterOccupiedSpace(MapCharacter otherOccupant, Action finishedOccupation)
    {
        // The default finishes the occupation immediately; subclasses may pass the callback on
        // instead.
        finishedOccupation();
    }

    protected override void TurnBegin()
    {
        if (!this._canAct)
        {
            this.EndTurn();
        }
        else
        {
            // The grid box at the current tile is notified before the subscribers of
            // TurnBeganEvent run.
            Grid.GetGridBoxAtGridPosition((int)this.GraphPosition.x, (int)this.GraphPosition.y).BeginTurnHere(this);
            if (this.TurnBeganEvent == null)
                return;
            this.TurnBeganEvent();
        }
    }

    public override void EndTurn()
    {
        // Subscribers run before the base class ends the turn.
        if (this.TurnEndEvent != null)
            this.TurnEndEvent();
        base.EndTurn();
    }

    public virtual void Move(Vector2 toPosition)
    {
        this.ChangePosition(toPosition, true);
        this._isMoving = true;
        if (this.Visuals == null)
            return;
        // The visuals' finish callback clears _isMoving, which PlayerCharacter waits on before
        // taking the next step.
        this.Visuals.Move(toPosition, (Action)(() => this._isMoving = false));
    }

    protected virtual void ChangePosition(Vector2 toPosition, bool canEndTurn)
    {
        Vector2 graphPosition = this.GraphPosition;
        // The position is updated before either box is told, so code run by Leave or
        // AttemptToEnter sees the new position; a null box is skipped.
        this.GraphPosition = toPosition;
        IGridBox gridBoxAtGridPosition1 = Grid.GetGridBoxAtGridPosition((int)graphPosition.x, (int)graphPosition.y);
        IGridBox gridBoxAtGridPosition2 = Grid.GetGridBoxAtGridPosition((int)toPosition.x, (int)toPosition.y);
        if (gridBoxAtGridPosition1 != null)
            gridBoxAtGridPosition1.Leave();
        if (gridBoxAtGridPosition2 != null)
            gridBoxAtGridPosition2.AttemptToEnter(this, canEndTurn);
        if (this.Visuals == null)
            return;
        // Example: moving onto a tile that the world map reports as inactive hides the visuals,
        // even if they were shown before.
        if (this._worldMap.IsTileActive((int)toPosition.x, (int)toPosition.y))
            this.Visuals.Show();
        else
            this.Visuals.Hide();
    }

    public bool DoesLocationHaveEventSpawner()
    {
        return Grid.GetGridBoxAtGridPosition((int)this.GraphPosition.x, (int)this.GraphPosition.y).HasEventSpawner();
    }

    public void Teleport(Vector2 toPosition)
    {
        // Unlike Move, a teleport is passed to the new box with canEndTurn false.
        this.ChangePosition(toPosition, false);
        if (this.Visuals == null)
            return;
        this.Visuals.Teleport(toPosition);
    }

    public override void Destroy()
    {
        base.Destroy();
        // Tells the grid box at the current tile that it has been left.
        Grid.GetGridBoxAtGridPosition((int)this.GraphPosition.x, (int)this.GraphPosition.y).Leave();
    }

    public delegate void TurnEndDelegate();
}
