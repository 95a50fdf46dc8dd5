/*
 * One choice button in an event. Its background color follows the disabled, hovered and normal
 * states. A click on an enabled button plays a sound, closes the event visuals and raises
 * ButtonHitEvent.
 */
using UnityEngine;

// This is the individual button presented to the user in an event.
public class EventButton : MonoBehaviour
{
    public EventVisuals _eventVisuals;
    public delegate void ButtonHitDelegate();
    public event ButtonHitDelegate ButtonHitEvent;

    private bool _disabled;
    private Color _disabledColor;
    private Color _enabled;
    public GameObject _background;
    private Color _mouseover;

    private void Awake()
    {
        _enabled = _background.renderer.material.color;
        // The disabled color is half the original and the hover color is 90%. Each has its alpha
        // reset to 1, since scaling a Color scales alpha too.
        _disabledColor = 0.5f*_background.renderer.material.color;
        _disabledColor.a = 1;
        _mouseover = 0.9f*_background.renderer.material.color;
        _mouseover.a = 1;
    }

    public void Disable()
    {
        if (_disabled)
        {
            return;
        }
        _background.renderer.material.color = _disabledColor;
        _disabled = true;
    }

    public void Enable()
    {
        if (!_disabled)
        {
            return;
        }
        _background.renderer.material.color = _enabled;
        _disabled = false;
    }
    private void OnMouseEnter()
    {
        if (!_disabled)
        {
            _background.renderer.material.color = _mouseover;    
        }
        
    }

    private void OnMouseExit()
    {
        if (!_disabled)
        {
            _background.renderer.material.color = _enabled;
        }
    }

    private void OnMouseDown()
    {
        if (_disabled)
        {
            return;
        }
        SFXAudioManager.Instance.PlayClick();
        _eventVisuals.Close();
        _background.renderer.material.color = _enabled;
        // Raised after Close has started the visuals' exit tween. EventButtonSetup.SetupAction
        // subscribes the handler that hands out the rewards.
        ButtonHitEvent();
    }
}
