using UnityEngine;

/// <summary>
/// Three-component interpolator: Init sets the endpoints, each axis is eased on every update, and
/// the final point is written on completion; MoveTo and ScaleTo read it each frame.
/// </summary>
public class Vector3Tweener : Tweener {
	
	private Vector3 _value;
	private Vector3 _initial;
	private Vector3 _final;
	
	public Vector3Tweener() : base() {
	}
	
	public Vector3 GetValue() {
		return _value;
	}
	
	public void Init(Vector3 initial, Vector3 final) {
		_initial = initial;
		// Seeding the value with the start point means GetValue returns the start before the first
		// update.
		_value = _initial;
		_final = final;
	}
	
	protected override void UpdateTween () {
		// All three axes share one percent, so each moves the same fraction of its own span.
		_value.x = Evaluate(_initial.x, _final.x, GetPercentComplete());
		_value.y = Evaluate(_initial.y, _final.y, GetPercentComplete());
		_value.z = Evaluate(_initial.z, _final.z, GetPercentComplete());
		base.UpdateTween();
	}
	
	protected override void FinishTween () {
		_value.x = Evaluate(_initial.x, _final.x, 1.0f);
		_value.y = Evaluate(_initial.y, _final.y, 1.0f);
		_value.z = Evaluate(_initial.z, _final.z, 1.0f);
		base.FinishTween();
	}
}
