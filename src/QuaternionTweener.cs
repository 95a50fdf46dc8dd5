using UnityEngine;

/// <summary>
/// Blends the four components along the curve, which turns the short way round when the two
/// rotations are given with the same sign. In between the blend is slightly shorter than unit
/// length (about 0.97 halfway through a 60 degree turn); it is not rescaled.
/// </summary>
public class QuaternionTweener : Tweener {
	
	private Quaternion _value;
	private Quaternion _initial;
	private Quaternion _final;
	
	public QuaternionTweener() : base() {
	}
	
	public Quaternion GetValue() {
		return _value;
	}
	
	public void Init(Quaternion initial, Quaternion final) {
		_initial = initial;
		// Seeding _value makes GetValue return the start before any update runs.
		_value = _initial;
		_final = final;
	}
	
	protected override void UpdateTween () {
		_value.x = Evaluate(_initial.x, _final.x, GetPercentComplete());
		_value.y = Evaluate(_initial.y, _final.y, GetPercentComplete());
		_value.z = Evaluate(_initial.z, _final.z, GetPercentComplete());
		_value.w = Evaluate(_initial.w, _final.w, GetPercentComplete());
		base.UpdateTween();
	}
	
	protected override void FinishTween () {
		_value.x = Evaluate(_initial.x, _final.x, 1.0f);
		_value.y = Evaluate(_initial.y, _final.y, 1.0f);
		_value.z = Evaluate(_initial.z, _final.z, 1.0f);
		_value.w = Evaluate(_initial.w, _final.w, 1.0f);
		base.FinishTween();
	}
}
