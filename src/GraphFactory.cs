/*
 * Instantiates the Graph prefab from Resources and returns its GraphSetup for callers to add lines
 * to.
 */
using UnityEngine;

public class GraphFactory {
	
	public static GraphSetup CreateGraph() {
		GameObject newGraph = Object.Instantiate( Resources.Load( "UI/Graph/Graph" ) ) as GameObject;
		
		GraphSetup graphSetup = newGraph.GetComponent<GraphSetup>();

		return graphSetup;

	}
}
