/*
 * Floating text. On Start it tweens downward by _distanceTravel over _travelTime. After
 * _timeTillAlphaOut seconds it begins a linear alpha fade over _fadeoutTime, and it destroys its
 * GameObject when that fade ends.
 */
using UnityEngine;

public class NotorietyMessage : MonoBehaviour {

	public float _distanceTravel = 15.0f;
	public float _travelTime = 0.5f;
	public float _timeTillAlphaOut = 1.0f;
	public float _fadeoutTime = 0.5f;

	FloatTweener _alphaTweener = new FloatTweener();
	Vector3Tweener _positionTweener;

	TextMesh _textMesh;
	
	// Use this for initialization
	void Start () {
		_textMesh = GetComponent<TextMesh>();
		_positionTweener = Tweener.Tween( transform.position, transform.position + new Vector3( 0.0f, -_distanceTravel, 0.0f ), _travelTime,
		                                 TweenAlgorithms.TweenType.EaseOutCubic );
	}

	// Update is called once per frame
	void Update () {
		if (_timeTillAlphaOut > 0.0f) {
			_timeTillAlphaOut -= Time.deltaTime;
			
			if (_timeTillAlphaOut <= 0.0f) {
				// Created once, in the frame the countdown crosses zero.
				_alphaTweener = Tweener.Tween ( 1.0f, 0.0f, _fadeoutTime, TweenAlgorithms.TweenType.Linear );
			}
		}

		if (_positionTweener.IsRunning()) {
			_positionTweener.Update();
			transform.position = _positionTweener.GetValue();

		}
		if (_alphaTweener.IsRunning()) {
			_alphaTweener.Update();
			// Colour is forced to black, with only the alpha animated.
			_textMesh.color = new Color(0,0,0, _alphaTweener.GetValue());
			// Destroys only after the fade tween stops running.
			if ( ! _alphaTweener.IsRunning() ) {
				Destroy( gameObject );
			}
		}
	}
}
