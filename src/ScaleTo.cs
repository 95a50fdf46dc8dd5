using UnityEngine;

/// <summary>
/// Resizes its GameObject's local scale toward a target over a duration, taking settings from the
/// Inspector in Start unless code has already called Init.
/// </summary>
public class ScaleTo : MonoBehaviour {
	
	private Vector3Tweener _tweener;
	public Vector3 _endScale;
	public float _duration;
	public TweenAlgorithms.TweenType _tweenType;
	private bool _initialized;
	
	// Use this for initialization
	void Start () {
		// Code that called Init before Start keeps its own target because of this check.
		if(!_initialized)
			Init(_endScale, _duration, _tweenType);
	}
	
	public void Init(Vector3 endScale, float duration, TweenAlgorithms.TweenType type) {
		// Local scale at Init time becomes the tween's origin.
		_tweener = Tweener.Tween(transform.localScale, endScale, duration, type);
		_initialized = true;	
	}
	
	public void Stop() {
		_tweener = null;
	}
	
	// Update is called once per frame
	void Update () {
		// Once done, the final scale keeps being written every frame; after Stop clears the tween,
		// the next Update removes this component but not the GameObject.
		if(_tweener != null) {
			_tweener.Update();
			transform.localScale = _tweener.GetValue();
		}
		else
			Destroy(this);
	}
}
