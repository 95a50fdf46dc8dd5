using System.Collections.Generic;

/// <summary>
/// Weighted random choices. SetRandom must be called before the first decision.
/// </summary>
public static class DecisionMaker {
	
	public delegate void DecisionDelegate();
	
	private static IRandomAdapter _random;
	
	public static void SetRandom(IRandomAdapter random) {
		_random = random;
	}
	
	/// <summary>
	/// Returns an index into weights, each chosen with a chance of its weight over the total: weights
	/// 1, 3 give index 1 three times in four. A weight of 0 is never chosen.
	/// </summary>
	public static int MakeWeightedDecision(List<int> weights) {
		int total = 0;
		foreach(int weight in weights) {
			total += weight;
		}
		
		// Range excludes its end, so the roll falls inside exactly one weight's span.
		int roll = _random.Range(0, total);
		for(int i = 0; i < weights.Count; i++) {
			roll -= weights[i];
			if(roll < 0) {
				return i;
			}
		}
		return weights.Count - 1;
	}
	
	/// <summary>
	/// Runs the decision at the chosen index; decisions follow the same order as weights.
	/// </summary>
	public static void MakeWeightedDecision(List<int> weights, List<DecisionDelegate> decisions) {
		decisions[MakeWeightedDecision(weights)]();
	}
}
