/*
 * Lays captured-location tiles out in a grid on a side panel that slides between a hidden x and a
 * visible x. Tiles fill the starting positions in order and then wrap to a new row _yOffset
 * higher. Init stores the close-tab delegate that each new tile receives, so it must come before
 * AddCapturedLocation. Update applies the tweener that Show and Hide replace.
 */
using UnityEngine;
using System.Collections.Generic;

public class CapturedVisuals : MonoBehaviour, ICapturedVisuals
{
    public Transform[] _startingVisualPositions;
    public float _yOffset;
    public float _hiddenX = -145;
    public float _visibleX = -165;
    public float _tweenInTime = 1;

    private Vector3Tweener _positionTweener;

    public delegate void CloseCapturedTabDelegate();
    private CloseCapturedTabDelegate _closeCapturedTabDelegate;

    private List<CapturedLocationVisuals> capturedLocations = new List<CapturedLocationVisuals>();

    public void Init(CloseCapturedTabDelegate closeCapturedTabDelegate)
    {
        _closeCapturedTabDelegate = closeCapturedTabDelegate;
    }

    public void Start()
    {
        transform.position = GetHiddenPosition();
        Hide();
    }

    public void Hide()
    {
        _positionTweener = Tweener.Tween(transform.position, GetHiddenPosition(), _tweenInTime, TweenAlgorithms.TweenType.Linear);
    }

    public void Show()
    {
        _positionTweener = Tweener.Tween(transform.position, GetVisiblePosition(), _tweenInTime, TweenAlgorithms.TweenType.Linear);
    }

    public float GetXPosition()
    {
        // Right edge of the panel plus 65; for example, x -165 with scale 100 gives -165 + 50 + 65
        // = -50.
        return transform.position.x + transform.localScale.x / 2 + 65;
    }

    private Vector3 GetHiddenPosition()
    {
        return new Vector3(_hiddenX, transform.position.y, transform.position.z);
    }

    private Vector3 GetVisiblePosition()
    {
        return new Vector3(_visibleX, transform.position.y, transform.position.z);
    }

    void Update()
    {
        _positionTweener.Update();
        transform.position = _positionTweener.GetValue();
    }

    public void AddCapturedLocation(LocationStatus location)
    {
        GameObject capturedLocation = CapturedLocationVisualsFactory.CreateCapturedLocationVisuals(location, _closeCapturedTabDelegate, location.WorldPosition);
        CapturedLocationVisuals visuals = capturedLocation.GetComponent<CapturedLocationVisuals>();

        int index = capturedLocations.Count;
        // Wraps by column; for example, with 3 starting positions, tile index 4 goes to column 1
        // of row 1.
        int xIndex = index % _startingVisualPositions.Length;
        int yIndex = index / _startingVisualPositions.Length;

         capturedLocation.transform.position = _startingVisualPositions[xIndex].position + new Vector3(0, _yOffset * yIndex, 0);
         // Parenting makes tiles slide along with the panel.
         capturedLocation.transform.parent = transform;

        capturedLocations.Add(visuals);
    }
}
