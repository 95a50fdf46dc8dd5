using UnityEngine;

/// <summary>
/// Interpolates a Vector2 one component at a time through the base Evaluate, writes each frame's
/// result into a value read through GetValue, and sets it to the final vector when the tween ends.
/// </summary>
public class Vector2Tweener : Tweener {
	
	private Vector2 _value;
	private Vector2 _initial;
	private Vector2 _final;
	
	public Vector2Tweener() : base() {
	}
	
	public Vector2 GetValue() {
		return _value;
	}
	
	/// <summary>
	/// Stores only the endpoints; BeginTween must still be called to start the clock.
	/// </summary>
	public void Init(Vector2 initial, Vector2 final) {
		_initial = initial;
		_final = final;
	}
	
	protected override void UpdateTween () {
		_value.x = Evaluate(_initial.x, _final.x, GetPercentComplete());
		_value.y = Evaluate(_initial.y, _final.y, GetPercentComplete());
		base.UpdateTween();
	}
	
	protected override void FinishTween () {
		// Evaluating at 1.0 lands on the final vector whenever the easing maps 1 to 1.
		_value.x = Evaluate(_initial.x, _final.x, 1.0f);
		_value.y = Evaluate(_initial.y, _final.y, 1.0f);
		base.FinishTween();
	}
}
