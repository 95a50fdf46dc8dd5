/*
 * Darkens its background to 90% on hover. On click it plays a sound, restores the normal color and
 * invokes the _onPress signal. All of this is skipped while the component is disabled.
 */
using UnityEngine;

public class GenericButton : MonoBehaviour
{
    public GameObject _background;
    private Color _enabled;
    private Color _mouseover;
    public Signal _onPress;

    private void Awake()
    {
        _enabled = _background.renderer.material.color;
        _mouseover = 0.9f*_background.renderer.material.color;
        // Scaling a Color also scales alpha, so alpha is reset to 1.
        _mouseover.a = 1;
    }
    
    private void OnMouseEnter()
    {
        if (enabled)
        {
            _background.renderer.material.color = _mouseover;
        }
    }

    private void OnMouseExit()
    {
        if (enabled)
        {
           _background.renderer.material.color = _enabled;
        }
    }

    private void OnMouseDown()
    {
        if (!enabled)
        {
            return;
        }
        SFXAudioManager.Instance.PlayClick();
        _background.renderer.material.color = _enabled;
        _onPress.Invoke();
    }
}
