using UnityEngine;

/// <summary>
/// The scenes, built in code: the objects and inspector values that Unity's scene files would hold.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Application.RegisterScene("Empty", () => { });
	}
}
