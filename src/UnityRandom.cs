using UnityEngine;

/// <summary>
/// The engine's random numbers, so a seed set on Random.seed applies to every user of this adapter.
/// The int Range excludes its end and the float Range includes it.
/// </summary>
public class UnityRandom : IRandomAdapter {
	
	public int Range(int start, int end) {
		return Random.Range(start, end);
	}
	
	public float Range(float start, float end) {
		return Random.Range(start, end);
	}
	
	public float Value() {
		return Random.value;
	}
}
