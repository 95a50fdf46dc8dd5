/*
 * Unity component that draws a map character. It moves the object to a tile's grid position with a
 * 0.2-second linear tween, fires a callback once the tween finishes, and switches its mesh
 * renderer on and off for visibility. Show and Hide may be called before Start has found the
 * renderer, so the wanted state is stored and applied in Start. Objects start hidden.
 */
using System;
using UnityEngine;

public class MapCharacterVisuals : MonoBehaviour, IMapCharacterVisuals
{
    private const float kTravelTime = 0.2f;
    private MeshRenderer _mr;
    private Vector3Tweener _moveTweener = new Vector3Tweener();
    /// <summary>
    /// True means hidden; it is read only in Start.
    /// </summary>
    private bool _hid = true;
    private Action _moveFinishedDelegate = (Action)(() => { });

    public bool IsMoving
    {
        get
        {
            return this._moveTweener.IsRunning();
        }
    }

    private void Start()
    {
        this._mr = this.GetComponent<MeshRenderer>();
        this._mr.enabled = !this._hid;
    }

    public void Teleport(Vector2 newPosition)
    {
        this.transform.position = Grid.GetCharacterGridPosition((int)newPosition.x, (int)newPosition.y);
    }

    private void Update()
    {
        if (!this._moveTweener.IsRunning())
            return;
        // The tween is advanced only while it runs, so the finish callback fires on the one frame
        // in which it stops.
        this.UpdateMoveTweener();
    }

    private void UpdateMoveTweener()
    {
        this._moveTweener.Update();
        this.transform.position = this._moveTweener.GetValue();
        if (this._moveTweener.IsRunning())
            return;
        this._moveFinishedDelegate();
    }

    public void Move(Vector2 newPosition, Action moveFinishedDelegate)
    {
        Vector3 characterGridPosition = Grid.GetCharacterGridPosition((int)newPosition.x, (int)newPosition.y);
        this._moveTweener = Tweener.Tween(this.transform.position, characterGridPosition, 0.2f, TweenAlgorithms.TweenType.Linear);
        // Replacing the delegate means that a move started before an earlier one finishes drops
        // the earlier callback.
        this._moveFinishedDelegate = moveFinishedDelegate;
    }

    public void Show()
    {
        if ((UnityEngine.Object)this._mr != (UnityEngine.Object)null)
            this._mr.enabled = true;
        else
            this._hid = false;
    }

    public void Hide()
    {
        if ((UnityEngine.Object)this._mr != (UnityEngine.Object)null)
            this._mr.enabled = false;
        else
            this._hid = true;
    }
}
