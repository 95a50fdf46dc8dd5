/*
 * A floating text popup. Init sets the text and a private color, then starts a rise in a random
 * upward direction. Each frame, Update advances the rise, then a fade to transparent, and destroys
 * the object once neither is running. Init relies on the TextMesh cached in Awake.
 */
using UnityEngine;

public class PopupMessage : MonoBehaviour {
    private string _message;
    
    private TextMesh _textMesh;
    public float _raiseHeight = 10;
    public float _raiseTime = 0.2F;
    public float _fadeoutTime = 0.4F;
    public float _maxXMovePercent = 0.5F;
    private Vector3Tweener _positionTweener = new Vector3Tweener();
    private ColorTweener _fadeTweener = new ColorTweener();

    void Awake() {
        _textMesh = GetComponent<TextMesh>();
    }
    public void Init(string message, Color messageColor)
    {
        _textMesh.text = message;
        // The material is copied so that the color and the later fade change only this popup.
        _textMesh.renderer.material = new Material(_textMesh.renderer.material);
        _textMesh.renderer.material.color = messageColor;

        // The random x lies within plus or minus _maxXMovePercent and y is 1. After normalizing,
        // the rise length is always _raiseHeight; an x of 0.5 tilts the path about 26.6 degrees
        // from vertical.
        Vector3 dir = new Vector3(Random.Range(-_maxXMovePercent, _maxXMovePercent), 1, 0);
        dir = dir.normalized;
        dir *= _raiseHeight;
        _positionTweener = Tweener.Tween(transform.position, transform.position + dir, _raiseTime, TweenAlgorithms.TweenType.EaseOutQuart);
    }

    void Update() {
        if (_positionTweener.IsRunning())
        {
            UpdatePositionTweener();
        } else if (_fadeTweener.IsRunning())
        {
            UpdateFadeTweener();
        }
        else {
            Destroy(gameObject);
        }
    }

    private void UpdatePositionTweener() {
        _positionTweener.Update();
        transform.position = _positionTweener.GetValue();
        if (!_positionTweener.IsRunning()) {
            // The fade starts only when the rise has finished. It runs from the current color to
            // the same color with alpha 0.
            BeginFade();
        }
    }

    private void BeginFade() {
        Color color = _textMesh.renderer.material.color;
        color.a = 0;
        _fadeTweener = Tweener.Tween(_textMesh.renderer.material.color, color, _fadeoutTime, TweenAlgorithms.TweenType.EaseOutQuad);
    }

    private void UpdateFadeTweener() {
        _fadeTweener.Update();
        _textMesh.renderer.material.color = _fadeTweener.GetValue();
    }

    // The material copy made in Init is not freed with the GameObject, so it is destroyed here.
    void OnDestroy() {
        Destroy(_textMesh.renderer.material);
    }
}
