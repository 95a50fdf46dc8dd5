/// <summary>
/// The easing curves used by Tweener. Each curve maps a percent of the tween's time to a percent of
/// the way from start to end, with 0 giving 0 and 1 giving 1.
/// </summary>
public static class TweenAlgorithms {
	
	public enum TweenType {
		Linear,
		EaseInQuad,
		EaseOutQuad,
		EaseInCubic,
		EaseOutCubic,
		EaseOutQuart,
		EaseInBack,
		EaseOutBack
	}
	
	public delegate float TweenFunction(float percent);
	
	// How far the Back curves overshoot: about 10% past the start (in) or the end (out).
	private const float kBackOvershoot = 1.70158f;
	
	public static TweenFunction GetTweenFunction(TweenType type) {
		switch(type) {
		case TweenType.EaseInQuad:
			return p => p * p;
		case TweenType.EaseOutQuad:
			return p => p * (2.0f - p);
		case TweenType.EaseInCubic:
			return p => p * p * p;
		case TweenType.EaseOutCubic:
			return p => (p - 1.0f) * (p - 1.0f) * (p - 1.0f) + 1.0f;
		case TweenType.EaseOutQuart:
			return p => 1.0f - (p - 1.0f) * (p - 1.0f) * (p - 1.0f) * (p - 1.0f);
		case TweenType.EaseInBack:
			return p => p * p * ((kBackOvershoot + 1.0f) * p - kBackOvershoot);
		case TweenType.EaseOutBack:
			return p => (p - 1.0f) * (p - 1.0f) * ((kBackOvershoot + 1.0f) * (p - 1.0f) + kBackOvershoot) + 1.0f;
		default:
			return p => p;
		}
	}
}
