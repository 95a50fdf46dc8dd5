using UnityEngine;

public class ColorTweener : Tweener {
	
	private Color _value;
	private Color _initial;
	private Color _final;
	
	public ColorTweener() : base() {
	}
	
	public Color GetValue() {
		return _value;
	}
	
	public void Init(Color initial, Color final) {
		_initial = initial;
		// Seeding _value makes GetValue return the start before any update runs.
		_value = _initial;
		_final = final;
	}
	
	protected override void UpdateTween () {
		_value.r = Evaluate(_initial.r, _final.r, GetPercentComplete());
		_value.g = Evaluate(_initial.g, _final.g, GetPercentComplete());
		_value.b = Evaluate(_initial.b, _final.b, GetPercentComplete());
		_value.a = Evaluate(_initial.a, _final.a, GetPercentComplete());
		base.UpdateTween();
	}
	
	protected override void FinishTween () {
		_value.r = Evaluate(_initial.r, _final.r, 1.0f);
		_value.g = Evaluate(_initial.g, _final.g, 1.0f);
		_value.b = Evaluate(_initial.b, _final.b, 1.0f);
		_value.a = Evaluate(_initial.a, _final.a, 1.0f);
		base.FinishTween();
	}
}
