/*
 * Controller for a character whose grid position changes instantly, while a countdown marks how
 * long it counts as moving. Move sets the position and restarts the countdown, Update drains it by
 * frame time, and IsMoving reads it. The countdown length is shared by all instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class MWCharacterController : Controller
{
    /// <summary>
    /// Static, so changing MoveTime affects the next move of every character.
    /// </summary>
    private static float _moveTime = 0.3f;
    private float _moveTimer;
    private MagicWorldPathfinding _pathfinder;

    public static float MoveTime
    {
        get
        {
            return MWCharacterController._moveTime;
        }
        set
        {
            MWCharacterController._moveTime = value;
        }
    }

    protected MagicWorldPathfinding Pathfinder
    {
        get
        {
            return this._pathfinder;
        }
    }

    public bool IsMoving
    {
        get
        {
            return (double)this._moveTimer > 0.0;
        }
    }

    public MWCharacterController(TurnManager tm, TurnType tt, MagicWorldPathfinding pathfinding) : base(tm, tt)
    {
        this._pathfinder = pathfinding;
    }

    public void Teleport(Vector2 newPosition)
    {
        this.GraphPosition = newPosition;
    }

    public void Move(Vector2 newPosition)
    {
        this.GraphPosition = newPosition;
        // Example: with a MoveTime of 0.3 and 0.1-second frames, IsMoving stays true for about
        // three updates.
        this._moveTimer = MWCharacterController._moveTime;
    }

    public void SkipMove()
    {
        this._moveTimer = 0.0f;
    }

    public void PathTo(Vector2 toPosition)
    {
        List<Vector2> path = this._pathfinder.SearchForPathOnGroundWithBeaches(this.GraphPosition, toPosition);
        // A path of zero or one entries gives no distinct next tile; otherwise path[1] is the
        // single step taken.
        if (path.Count <= 1)
            return;
        this.Move(path[1]);
    }

    public override void Update(float deltaTime)
    {
        // With a non-positive MoveTime the timer is left as is; Move sets it to that same value,
        // so IsMoving stays false.
        if ((double)MWCharacterController._moveTime <= 0.0)
            return;
        this._moveTimer -= deltaTime;
    }
}
