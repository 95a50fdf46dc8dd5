using UnityEngine;

/// <summary>
/// Tweens between whole numbers. It is a FloatTweener so that Tweener.Tween(0, 1, ...) can be kept
/// in a FloatTweener field, where GetValue gives the unrounded value in between.
/// </summary>
public class IntTweener : FloatTweener {
	
	public IntTweener() : base() {
	}
	
	/// <summary>
	/// Rounds halves up, so a tween from 0 to 3 reads 2 from 1.5 on.
	/// </summary>
	public new int GetValue() {
		return Mathf.FloorToInt(base.GetValue() + 0.5f);
	}
	
	public void Init(int initial, int final) {
		base.Init(initial, final);
	}
}
