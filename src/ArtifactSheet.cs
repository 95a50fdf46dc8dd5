/*
 * Keeps a vertical stack of artifact visuals on a side panel that slides between a hidden x and a
 * visible x. AddArtifact places each new visual one _yOffset step above the previous one, and
 * RemoveArtifact destroys a visual and stacks the rest again in list order. Show and Hide replace
 * the position tweener, and Update applies it every frame. Start sets up the first tweener through
 * Hide.
 */
using UnityEngine;
using System.Collections.Generic;
using ArtifactSpace;

public class ArtifactSheet : MonoBehaviour
{
    public Transform _startTransform;
    public GameObject _background;
    public float _yOffset = 50;

    private List<IArtifact> _activeArtifacts = new List<IArtifact>();
    private Dictionary<IArtifact, GameObject> _artifactToVisuals = new Dictionary<IArtifact, GameObject>();
    private Vector3Tweener _positionTweener;

    public float _hiddenX = -145;
    public float _visibleX = -165;
    public float _tweenInTime = 0.2f;

    void Start()
    {
        transform.position = GetHiddenPosition();
        Hide();
    }

    public void AddArtifact(IArtifact artifact)
    {
        GameObject artifactVisuals = artifact.CreateVisualRepresentation();
        // The slot comes from the current count; for example, with _yOffset 50 the third artifact
        // (count 2) sits 100 units above _startTransform.
        artifactVisuals.transform.position = _startTransform.position + _activeArtifacts.Count * new Vector3(0, _yOffset, 0);
        artifactVisuals.transform.parent = transform;

        _artifactToVisuals[artifact] = artifactVisuals;

        MouseOverDescription description = artifactVisuals.AddComponent<MouseOverDescription>();
        description.Init(artifact.Name);
        artifactVisuals.AddComponent<BoxCollider>();

        _activeArtifacts.Add(artifact);
    }

    public void RemoveArtifact(IArtifact artifact)
    {
        _activeArtifacts.Remove(artifact);
        // The Dictionary indexer throws KeyNotFoundException for an artifact that was never added.
        GameObject visuals = _artifactToVisuals[artifact];
        Destroy(visuals);
        ReorderArtifacts();
    }

    private void ReorderArtifacts()
    {
        for(int i = 0; i < _activeArtifacts.Count; i++)
        {
            // Closes the gap left by a removed visual, so the list order is the order from bottom
            // to top.
            _artifactToVisuals[_activeArtifacts[i]].transform.position = _startTransform.position + i * new Vector3(0, _yOffset, 0);
        }
    }

    public float GetWidth()
    {
        return _background.transform.localScale.x;
    }

    private Vector3 GetHiddenPosition()
    {
        // Only x changes, so the panel slides horizontally and keeps its current height and depth.
        return new Vector3(_hiddenX, transform.position.y, transform.position.z);
    }
    private Vector3 GetVisiblePosition()
    {
        return new Vector3(_visibleX, transform.position.y, transform.position.z);
    }

    public void Hide()
    {
        _positionTweener = Tweener.Tween(transform.position, GetHiddenPosition(), _tweenInTime, TweenAlgorithms.TweenType.Linear);
    }

    public void Show(float delay = 0)
    {
        if(delay > 0)
        {
            // Invoke finds the method by its name string, so this text must stay the same as the
            // method name ActualShow.
            Invoke("ActualShow", delay);
        }
        else
        {
            ActualShow();
        }
    }

    private void ActualShow()
    {
        // The tween starts from the current position, so a show that interrupts a hide continues
        // from wherever the panel is.
        _positionTweener = Tweener.Tween(transform.position, GetVisiblePosition(), _tweenInTime, TweenAlgorithms.TweenType.Linear);

    }

    void Update()
    {
        _positionTweener.Update();
        transform.position = _positionTweener.GetValue();
    }
}
