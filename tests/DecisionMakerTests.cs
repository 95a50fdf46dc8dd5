/*
 * Runs the weighted pick 2000 times: a weight of 0 never runs its decision, and two equal weights
 * of 5 share the runs.
 */
using System.Collections.Generic;
using Xunit;

public class DecisionMakerTests : GameTest
{
	[Fact]
	public void ZeroWeight_IsNeverPicked_AndOnlyThePickedDecisionRuns()
	{
		List<int> weights = new List<int> { 0, 5, 0, 5, 0 };
		int[] runs = new int[weights.Count];
		List<DecisionMaker.DecisionDelegate> decisions = new List<DecisionMaker.DecisionDelegate>();
		for (int i = 0; i < weights.Count; i++)
		{
			int index = i;
			decisions.Add(() => runs[index]++);
		}

		for (int i = 0; i < 2000; i++)
		{
			DecisionMaker.MakeWeightedDecision(weights, decisions);
		}
		Assert.Equal(0, runs[0] + runs[2] + runs[4]);
		Assert.Equal(2000, runs[1] + runs[3]);
		// An even share is 1000 each; 900 to 1100 is about four and a half standard deviations
		// (about 22) either side.
		Assert.InRange(runs[1], 900, 1100);
	}
}
