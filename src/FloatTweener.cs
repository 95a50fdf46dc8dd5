/*
 * Tweens one float: Init sets both ends and the starting value, each update recomputes the value
 * from the base tweener's progress, and finishing evaluates it at full completion.
 */
using UnityEngine;

public class FloatTweener : Tweener {
	
	private float _value;
	private float _initial;
	private float _final;
	
	public FloatTweener() : base() {
	}
	
	public float GetValue() {
		return _value;
	}
	
	public void Init(float initial, float final) {
		_initial = initial;
		_value = _initial;
		_final = final;
	}
	
	protected override void UpdateTween () {
		_value = Evaluate(_initial, _final, GetPercentComplete());
		base.UpdateTween();
	}
	
	protected override void FinishTween () {
		_value = Evaluate(_initial, _final, 1.0f);
		base.FinishTween();
	}
}
