/*
 * Base of a time-driven interpolation: BeginTween starts a clock of a given duration with an
 * easing function, each Update adds the frame's deltaTime until the duration is reached and then
 * stops, and subclasses turn the elapsed fraction into values through Evaluate. The static Tween
 * overloads build the matching typed subclass, set its endpoints and start it in one call, with
 * Linear as the default easing.
 */
using UnityEngine;

public class Tweener {
	
	private float _totalDuration;
	private float _timeElapsed;
	private bool _running;
	
	protected TweenAlgorithms.TweenFunction _tweenFunction;
	
	public Tweener() {
		
	}
	
	/// <summary>
	/// Resets elapsed time on every call, so calling it on a running tween restarts its progress.
	/// </summary>
	public void BeginTween(float duration, TweenAlgorithms.TweenFunction tweenFunction) {
		_running = true;
		_timeElapsed = 0.0f;
		
		_totalDuration = duration;
		
		_tweenFunction = tweenFunction;
	}
	
	public void Update() {
		// Once finished, Update does nothing and a subclass's last value stays as it is.
		if(_running) {
			UpdateTween();
		}
	}
	
	/// <summary>
	/// Subclasses compute their value before calling this, so each frame uses the fraction from
	/// before this frame's time is added: with duration 1 and deltaTime 0.25 the values are taken
	/// at 0, 0.25, 0.5 and 0.75, and on the fourth frame elapsed reaches 1.0, FinishTween runs and
	/// the value snaps to the end.
	/// </summary>
	protected virtual void UpdateTween() {
		_timeElapsed += Time.deltaTime;
		if(_timeElapsed >= _totalDuration) {
			FinishTween();
		}
	}
	
	protected virtual void FinishTween() {
		_running = false;
	}
	
	public float GetPercentComplete() {
		// Elapsed time is not clamped, so this ratio can exceed 1 on the last frame.
		return _timeElapsed / _totalDuration;
	}
	
	protected float Evaluate(float initial, float final, float percent) {
		// Scales the span by the eased fraction: from 2 to 10 with an eased value of 0.5 gives 2 +
		// 8 * 0.5 = 6.
		return initial + (final - initial) * _tweenFunction(percent);
	}
	
	public bool IsRunning() {
		return _running;	
	}
	
	/// <summary>
	/// Endpoints are set before the clock starts; the caller must still call Update on the returned
	/// tweener every frame for it to advance.
	/// </summary>
	public static FloatTweener Tween(float start, float end, float duration, TweenAlgorithms.TweenType type = TweenAlgorithms.TweenType.Linear) {
		FloatTweener floatTweener = new FloatTweener();
		floatTweener.Init(start, end);
		floatTweener.BeginTween(duration, TweenAlgorithms.GetTweenFunction(type));
		return floatTweener;
	}
	
	public static Vector3Tweener Tween(Vector3 start, Vector3 end, float duration, TweenAlgorithms.TweenType type = TweenAlgorithms.TweenType.Linear) {
		Vector3Tweener vector3Tweener = new Vector3Tweener();
		vector3Tweener.Init(start, end);
		vector3Tweener.BeginTween(duration, TweenAlgorithms.GetTweenFunction(type));
		return vector3Tweener;
	}
	
	public static ColorTweener Tween(Color start, Color end, float duration, TweenAlgorithms.TweenType type = TweenAlgorithms.TweenType.Linear) {
		ColorTweener colorTweener = new ColorTweener();
		colorTweener.Init(start, end);
		colorTweener.BeginTween(duration, TweenAlgorithms.GetTweenFunction(type));
		return colorTweener;
	}
	
	public static IntTweener Tween(int start, int end, float duration, TweenAlgorithms.TweenType type = TweenAlgorithms.TweenType.Linear) {
		IntTweener intTweener = new IntTweener();
		intTweener.Init(start, end);
		intTweener.BeginTween(duration, TweenAlgorithms.GetTweenFunction(type));
		return intTweener;
	}
	
	public static QuaternionTweener Tween(Quaternion start, Quaternion end, float duration, TweenAlgorithms.TweenType type = TweenAlgorithms.TweenType.Linear) {
		QuaternionTweener qTweener = new QuaternionTweener();
		qTweener.Init(start, end);
		qTweener.BeginTween(duration, TweenAlgorithms.GetTweenFunction(type));
		return qTweener;
	}
}
