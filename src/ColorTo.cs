using UnityEngine;

public class ColorTo : MonoBehaviour {
	
	private ColorTweener _tweener;
	public Color _endColor;
	public float _duration;
	public TweenAlgorithms.TweenType _tweenType;
	// Seconds to hold the start colour before the fade begins.
	public float _delay;
	private bool _initialized;
	
	// Use this for initialization
	void Start () {
		// Skips the inspector fields when Init was already called, for example straight after
		// AddComponent.
		if(!_initialized)
			Init(_endColor, _duration, _tweenType);
	}
	
	public void Init(Color endColor, float duration, TweenAlgorithms.TweenType type) {
		// The start colour is read when Init runs, not when Start runs.
		_tweener = Tweener.Tween(renderer.material.color, endColor, duration, type);
		_initialized = true;
	}
	
	public void Stop() {
		_tweener = null;
	}
	
	// Update is called once per frame
	void Update () {
		// Once Stop clears the tweener, the next frame removes this component.
		if(_tweener != null) {
			_delay -= Time.deltaTime;
			if(_delay < 0)
				_tweener.Update();
			renderer.material.color = _tweener.GetValue();
		}
		else
			Destroy(this);
	}
}
