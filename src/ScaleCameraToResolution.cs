/*
 * Every frame, rescales an orthographic camera from its starting size by how far the screen aspect
 * differs from the intended width-to-height ratio; a mismatch either way enlarges the view.
 */
using UnityEngine;

public class ScaleCameraToResolution : MonoBehaviour
{
    public float _intendedRatio = 1.6f;
    Camera _c;
    float _defaultSize;

    private void Start()
    {
        _c = GetComponent<Camera>();
        _defaultSize = _c.orthographicSize;
    }

    private void Update()
    {
        float currentCameraRatio = (float)Screen.width / (float)Screen.height;
        // At 1920×1080 (1.78) against 1.6, the comparison is 0.9, so the else branch multiplies
        // the size by about 1.11.
        float ratioComparison = _intendedRatio / currentCameraRatio;
        if(ratioComparison > 1f)
        {
            _c.orthographicSize = _defaultSize * ratioComparison;
        }
        else
        {
            _c.orthographicSize = _defaultSize * (1f / ratioComparison);
        }
    }
}
