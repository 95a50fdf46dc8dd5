/*
 * Instantiates the "UI/CapturedLocationVisuals" prefab and runs Init on it with the shared camera.
 */
using UnityEngine;

public class CapturedLocationVisualsFactory
{
    /// <summary>
    /// Set once for all tiles; it must be assigned before tiles are created, because each tile
    /// keeps this reference.
    /// </summary>
    public static PlayerFollowingCamera _camera;

    public static GameObject CreateCapturedLocationVisuals(LocationStatus locationStatus, CapturedVisuals.CloseCapturedTabDelegate closeTabDelegate, Vector3 locationPosition)
    {
        GameObject visuals = Object.Instantiate(Resources.Load("UI/CapturedLocationVisuals")) as GameObject;

        CapturedLocationVisuals capturedVisuals = visuals.GetComponent<CapturedLocationVisuals>();
        capturedVisuals.Init(locationStatus, closeTabDelegate, locationPosition, _camera);

        return visuals;
    }
}
