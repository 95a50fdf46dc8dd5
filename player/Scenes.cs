using UnityEngine;

/// <summary>
/// The scenes, built in code: the objects and inspector values that Unity's scene files would hold.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Application.RegisterScene("Empty", () => { });
		Application.RegisterScene("MainMenu", MainMenuScene.Build);
		Application.RegisterScene("Game", () => GameScene.Build());
		Application.RegisterScene("TestCombat", DebugScenes.BuildTestCombat);
		Application.RegisterScene("BorderTest", DebugScenes.BuildBorderTest);
		Application.RegisterScene("EventVisualsTest", DebugScenes.BuildEventVisualsTest);
		Application.RegisterScene("GraphLineTest", DebugScenes.BuildGraphLineTest);
	}
}
