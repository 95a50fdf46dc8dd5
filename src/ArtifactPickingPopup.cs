/*
 * Shows a pop-up that offers one artifact per visual slot, lets the player click one, hands the
 * choice to the stored callback, then slides away and destroys what it showed. PickArtifact starts
 * the slide-in, turns on a box collider under the main camera and builds a visual, a click button
 * and a hover description for each slot. Each button goes through a small per-artifact wrapper
 * into ArtifactSelected, which starts the slide-out. Update moves the pop-up along the shared
 * tweener and calls Clear once the slide-out ends.
 */
using UnityEngine;
using System.Collections.Generic;
using ArtifactSpace;

public class ArtifactPickingPopup : MonoBehaviour, IArtifactPicker
{
    public Vector3 _offscreenPosition;
    public Vector3 _activePosition;

    public Transform[] _artifactVisualPositions;

    public TextMesh[] _artifactNames;

    public Border _border;

    private ArtifactSpace.ArtifactPickedDelegate _artifactPickedCallback;

    private Vector3Tweener _positionTweener = new Vector3Tweener();

    private List<GameObject> _activeArtifactVisuals = new List<GameObject>();
    /// <summary>
    /// Set from the first pick until Clear runs; it blocks later picks and tells Update that the
    /// running tween is the slide-out.
    /// </summary>
    private bool _waitingToClear;

    void Start()
    {
        transform.position = _offscreenPosition;
        _border.CreateBorder((int) transform.localScale.x, (int) transform.localScale.y);
    }

    public void PickArtifact(List<IArtifact> artifacts, ArtifactSpace.ArtifactPickedDelegate callback)
    {
        _positionTweener = Tweener.Tween(_offscreenPosition, _activePosition, 0.5f, TweenAlgorithms.TweenType.EaseOutBack);

        _artifactPickedCallback = callback;
        // Stays on while a pick is pending; ArtifactSelected turns it off again.
        Camera.main.GetComponentInChildren<BoxCollider>().enabled = true;

        // One visual per slot: artifacts and _artifactNames need at least as many entries as there
        // are slots, and any extra artifacts are not shown.
        for(int i = 0; i < _artifactVisualPositions.Length; ++i)
        {
            CreateArtifactVisuals(i, artifacts);
        }
    }

    private void CreateArtifactVisuals(int i, List<IArtifact> artifacts)
    {
        IArtifact artifact = artifacts[i];
        Transform visualParent = _artifactVisualPositions[i];
        _artifactNames[i].text = artifact.Name;

        GameObject visuals = artifact.CreateVisualRepresentation();
        _activeArtifactVisuals.Add(visuals);

        // The z of -1 puts the visual one unit in front of its slot.
        visuals.transform.position = visualParent.position + new Vector3(0, 0, -1);
        // Parenting makes the visual move with the pop-up while it tweens in and out.
        visuals.transform.parent = visualParent.transform;

        SetupArtifactButton(visuals, artifact);
        SetupArtifactDescription(visuals, artifact);
    }

    private void SetupArtifactButton(GameObject visuals, IArtifact artifact)
    {
        visuals.AddComponent<BoxCollider>();
        SimpleButton button = visuals.AddComponent<SimpleButton>();

        // The mouse-down event passes no arguments, so the wrapper captures the artifact and
        // forwards it on a click.
        ArtifactButtonManager manager = new ArtifactButtonManager(artifact, ArtifactSelected);
        button._mouseDownEvent += manager.ButtonHit;
    }

    private void SetupArtifactDescription(GameObject visuals, IArtifact artifact)
    {
        MouseOverDescription description = visuals.AddComponent<MouseOverDescription>();
        description.OffsetDescriptionFromMyPosition(new Vector3(0, -30, -5));
        description.Init(artifact.Name);
    }

    /// <summary>
    /// The callback fires before the slide-out starts. The visuals are destroyed only once the
    /// slide-out ends (see Update), so they stay visible while the pop-up leaves; a click on them
    /// then is ignored, so only the first pick counts.
    /// </summary>
    private void ArtifactSelected(IArtifact artifact)
    {
        if(_waitingToClear)
        {
            return;
        }
        _artifactPickedCallback(artifact);
        _positionTweener = Tweener.Tween(_activePosition, _offscreenPosition, 0.5f, TweenAlgorithms.TweenType.EaseInBack);
        // Turns off the collider that PickArtifact turned on.
        Camera.main.GetComponentInChildren<BoxCollider>().enabled = false;

        _waitingToClear = true;
        SFXAudioManager.Instance.PlayClick();
    }

    private void Clear()
    {
        foreach(GameObject visuals in _activeArtifactVisuals)
        {
            Destroy(visuals);
        }

        _activeArtifactVisuals.Clear();

        _waitingToClear = false;
    }

    void Update()
    {
        if(_positionTweener.IsRunning())
        {
            _positionTweener.Update();
            transform.position = _positionTweener.GetValue();

            // Checked right after the tween step, so Clear runs on the frame the slide-out ends;
            // the end of the slide-in clears nothing because the flag is still false then.
            if(!_positionTweener.IsRunning() && _waitingToClear)
            {
                Clear();
            }
        }
    }

    /// <summary>
    /// Binds one artifact to the shared selection callback so that each button reports its own
    /// artifact.
    /// </summary>
    private class ArtifactButtonManager
    {
        public delegate void ArtifactButtonHitCallback(IArtifact whichArtifact);

        private IArtifact _artifact;
        private ArtifactButtonHitCallback _callback;

        public ArtifactButtonManager(IArtifact artifact, ArtifactButtonHitCallback callback)
        {
            _artifact = artifact;
            _callback = callback;
        }

        public void ButtonHit()
        {
            _callback(_artifact);
        }
    }
}
