/*
 * Continue button on the end screen. It darkens its background on hover. On the first click it
 * plays a sound, fades a black overlay to opaque over one second, slides the end screen away over
 * half a second, and loads the main menu after one second.
 */
using UnityEngine;

public class EndGameScreenContinueButton : MonoBehaviour
{
    public GameObject _background;
    public GameObject _endScreenGO;
    private Color _enabled;
    private Color _mouseover;
    private bool _clicked;

    private void Awake()
    {
        _enabled = _background.renderer.material.color;
        // The hover color is the starting color scaled to 70%. Scaling a Color also scales its
        // alpha, so alpha is put back to 1 to keep the background opaque.
        _mouseover = 0.7f*_background.renderer.material.color;
        _mouseover.a = 1;
    }

    private void OnMouseEnter()
    {
        _background.renderer.material.color = _mouseover;    
    }

    private void OnMouseExit()
    {
        _background.renderer.material.color = _enabled;
    }

    private void OnMouseDown()
    {
        // Only the first click fades and schedules the load; later clicks during the fade do nothing.
        if (_clicked)
        {
            return;
        }
        _clicked = true;
        SFXAudioManager.Instance.PlayClick();
        _background.renderer.material.color = _enabled;
        GameObject blackGO = GameObject.Find("UICamera/Black");
        ColorTo fs = blackGO.AddComponent<ColorTo>();
        fs._endColor = blackGO.renderer.material.color;
        fs._endColor.a = 1.0f;
        fs._duration = 1.0f;
        fs._delay = 0;
        MoveTo mgo = _endScreenGO.AddComponent<MoveTo>();
        mgo._endPosition = new Vector3(0, 300, -50);
        mgo._duration = 0.5f;
        mgo._tweenType = TweenAlgorithms.TweenType.EaseInCubic;
        Invoke("LoadMainMenu", 1);
    }

    void LoadMainMenu()
    {
        Application.LoadLevel("MainMenu");
    }
}
