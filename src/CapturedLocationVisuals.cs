/*
 * Shows a captured location's texture as a clickable tile. A click plays a sound and calls the
 * close-tab delegate. While the mouse is over the tile the camera is held on the location's world
 * position, and it is released on exit. Init must run before any mouse event.
 */
using UnityEngine;

public class CapturedLocationVisuals : MonoBehaviour
{
    private LocationStatus _locationStatus;
    private CapturedVisuals.CloseCapturedTabDelegate _closeCapturedTabDelegate;
    private Vector3 _locationPosition;
    private PlayerFollowingCamera _camera;

    public void Init(LocationStatus location, CapturedVisuals.CloseCapturedTabDelegate closeCapturedTabDelegate, Vector3 locationPosition, PlayerFollowingCamera camera)
    {
        FilledSprite spriteToChange = GetComponent<FilledSprite>();
        _locationStatus = location;
        _closeCapturedTabDelegate = closeCapturedTabDelegate;

        spriteToChange.gameObject.SetActive(true);
        spriteToChange.DisplayTexture = location.GetMyTexture() as Texture2D;

        _locationPosition = locationPosition;
        _camera = camera;
    }

    void Start()
    {
        // Shifts the tile 100 units along -z from where it was placed.
        transform.position += new Vector3(0, 0, -100);
    }

    private void OnMouseDown()
    {
        SFXAudioManager.Instance.PlayClick();
        _closeCapturedTabDelegate();
    }

    private void OnMouseEnter()
    {
        _camera.SetForcedGoalPosition(_locationPosition, 0);
    }

    private void OnMouseExit()
    {
        _camera.ReleaseForcedGoalPosition();
    }
}
