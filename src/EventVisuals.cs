/*
 * Drives an event panel's entry and exit. Appear slides the panel up 200 units into its default
 * position over half a second. Close drops it 250 units with a random sideways drift of up to 125
 * units while it rotates up to 60 degrees, and the object is destroyed once the position tween
 * ends.
 */
using UnityEngine;

// This class handles tweening the event visuals in and out.
// It is a very simple system.
public class EventVisuals : MonoBehaviour
{
    public Vector3 _defaultPosition;
    public Border _border;
    public GameObject _scrollImage;

    private Vector3Tweener _positionTweener = new Vector3Tweener();
    private QuaternionTweener _rotationTweener = new QuaternionTweener();
    private bool _isClosing;

    private void Update()
    {
        if (_positionTweener.IsRunning())
        {
            _positionTweener.Update();
            transform.position = _positionTweener.GetValue();
            // Destruction waits only for the 0.75 s position tween, so the 1.5 s rotation tween is
            // cut short when the object goes.
            if (!_positionTweener.IsRunning() && _isClosing)
            {
                Destroy(this.gameObject);
            }
        }

        if (_rotationTweener.IsRunning())
        {
            _rotationTweener.Update();
            transform.rotation = _rotationTweener.GetValue();
        }
    }
    
    private void Start()
    {
        Appear();
        _border.CreateBorder((int)_scrollImage.transform.localScale.x, (int)_scrollImage.transform.localScale.y);
    }
    
    public void Appear()
    {
        Camera.main.GetComponentInChildren<BoxCollider>().enabled = true;
        _positionTweener = Tweener.Tween(_defaultPosition - new Vector3(0, 200, 0), _defaultPosition, 0.5f, TweenAlgorithms.TweenType.EaseOutQuad);
    }

    public void Close()
    {
        Camera.main.GetComponentInChildren<BoxCollider>().enabled = false;
        // One random value in [-1, 1] sets both the drift and the tilt. For example, 0.5 moves the
        // panel 62.5 units sideways and turns it 30 degrees.
        float rand = Random.Range(-1.0f, 1.0f);
        _positionTweener = Tweener.Tween(_defaultPosition, _defaultPosition - new Vector3(rand * 125.0f, 250.0f, 0), 0.75f, TweenAlgorithms.TweenType.EaseInQuad);
        _rotationTweener = Tweener.Tween(Quaternion.identity, Quaternion.Euler(new Vector3(0,0,rand*60)), 1.5f, TweenAlgorithms.TweenType.Linear);
        _isClosing = true;
    }
}
