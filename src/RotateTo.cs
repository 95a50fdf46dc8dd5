using UnityEngine;

/// <summary>
/// Turns its GameObject toward a target rotation over a duration, with settings taken from the
/// Inspector in Start unless Init was called from code first.
/// </summary>
public class RotateTo : MonoBehaviour {
	
	private QuaternionTweener _tweener;
	public Quaternion _endRotation;
	public float _duration;
	public TweenAlgorithms.TweenType _tweenType;
	private bool _initialized;
	
	// Use this for initialization
	void Start () {
		// The flag set by Init prevents Start from replacing a code-supplied target with Inspector
		// values.
		if(!_initialized)
			Init(_endRotation, _duration, _tweenType);
	}
	
	public void Init(Quaternion endRotation, float duration, TweenAlgorithms.TweenType type)	{
		// The rotation captured here is the start of the tween, so later changes before Start are
		// not used as the origin.
		_tweener = Tweener.Tween(transform.rotation, endRotation, duration, type);
		_initialized = true;
	}
	
	public void Stop() {
		_tweener = null;
	}
	
	// Update is called once per frame
	void Update () {
		// After finishing, the end rotation is reapplied each frame; only Stop makes the next
		// Update destroy this component, leaving the GameObject itself in place.
		if(_tweener != null) {
			_tweener.Update();
			transform.rotation = _tweener.GetValue();
		}
		else
			Destroy(this);
	}
}
