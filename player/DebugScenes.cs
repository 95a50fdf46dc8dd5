using UnityEngine;

/// <summary>
/// The scenes of the debug scripts: each shows what its script builds.
/// </summary>
static class DebugScenes
{
	/// <summary>A game that fights the Debug/CombatTester encounter instead of running the opening event.</summary>
	public static void BuildTestCombat()
	{
		GameScene.Build()._testCombat = true;
	}

	public static void BuildBorderTest()
	{
		GameObject go = Stage("BorderTest");
		Border border = go.AddComponent<Border>();
		border._topPrefab = SceneKit.Load("UI/Border/Top");
		border._leftPrefab = SceneKit.Load("UI/Border/Left");
		border._topleftPrefab = SceneKit.Load("UI/Border/TopLeft");
		BorderTest test = go.AddComponent<BorderTest>();
		test._width = 200;
		test._height = 100;
		go.SetActive(true);
	}

	public static void BuildEventVisualsTest()
	{
		GameObject go = Stage("EventVisualsTest");
		go.AddComponent<EventVisualsTest>()._data = SceneKit.Load("Events/Psychosis2").GetComponent<EventData>();
		go.SetActive(true);
	}

	public static void BuildGraphLineTest()
	{
		GameObject go = Stage("GraphLineTest");
		go.AddComponent<GraphLineTest>()._randomGraph = true;
		go.SetActive(true);
	}

	/// <summary>The cameras, clear of the loading screen's black, and the (inactive) object for the test script.</summary>
	static GameObject Stage(string name)
	{
		SceneKit.Cameras(new Color(0, 0, 0, 0));
		return SceneKit.Obj(name, null, Vector3.zero);
	}
}
