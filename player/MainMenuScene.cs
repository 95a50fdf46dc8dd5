using UnityEngine;

/// <summary>
/// The title scene: the 40 x 40 map as background, a start button per class and one for the daily
/// challenge, the mute buttons and the reset button.
/// </summary>
static class MainMenuScene
{
	public static void Build()
	{
		// The 40 x 40 map spans x -1014..1014 and y 0..1014 (Grid.GetArtGridPosition): at 1280 x 800 an
		// orthographic size of 640 shows all of it.
		Camera camera = SceneKit.Camera("Main Camera", new Vector3(0, 507, -1000), 640);
		FilledSprite black = SceneKit.Quad("Black", camera.transform, new Vector3(0, 0, 100), new Vector3(2100, 1300, 1), new Color(0, 0, 0, 0)).AddComponent<FilledSprite>();
		MainMenuMap map = SceneKit.Obj("MainMenuMap", null, Vector3.zero).AddComponent<MainMenuMap>();
		map._tileCreator = SceneKit.Tiles(map.transform);
		map.gameObject.AddComponent<StartTitleMusic>();

		// Starting a run slides the title up and the buttons down, off the screen.
		TextMesh title = SceneKit.Text("Title", null, new Vector3(0, 960, -100), "Choose your sorcerer");
		GameObject buttons = SceneKit.Obj("Buttons", null, new Vector3(0, 780, -100));
		ScreenTransition transition = SceneKit.Obj("ScreenTransition", null, Vector3.zero).AddComponent<ScreenTransition>();
		transition._screensToTransition = new[] { Slide(title.gameObject, new Vector3(0, 1400, -100)), Slide(buttons, new Vector3(0, -700, -100)) };

		string[] unlockTexts = { null, "Reach Medium notoriety", "Reach High notoriety", "Win a game", "Reach Extreme notoriety" };
		for (int i = 0; i <= unlockTexts.Length; i++)
		{
			// The daily challenge starts as the Lich, which is always unlocked; Game then picks the day's class.
			bool daily = i == unlockTexts.Length;
			Game.CharacterType type = daily ? Game.CharacterType.Lich : (Game.CharacterType)i;
			GenericButton button = Button(daily ? "DailyChallenge" : type.ToString(), buttons.transform, new Vector3(0, -90 * i, 0), daily ? "Daily Challenge" : type.ToString());
			StartGame start = button.gameObject.AddComponent<StartGame>();
			start._black = black;
			start._screenTransition = transition;
			start._background = button._background;
			start._characterToUse = type;
			start._isDailyChallenge = daily;
			if (daily) button.gameObject.AddComponent<HideButtonDuringTutorial>();
			else if (unlockTexts[i] != null) start._unlockText = SceneKit.Text("UnlockText", button.transform, new Vector3(0, -22, -2), unlockTexts[i]);
		}

		GameObject options = SceneKit.Obj("Options", null, new Vector3(0, 0, -100));
		foreach (MuteButton.MuteType muteType in new[] { MuteButton.MuteType.Music, MuteButton.MuteType.Sound })
		{
			GenericButton button = Button("Mute" + muteType, options.transform, new Vector3(muteType == MuteButton.MuteType.Music ? 820 : 960, 1080, 0), muteType.ToString());
			MuteButton mute = button.gameObject.AddComponent<MuteButton>();
			mute._muteType = muteType;
			mute._activeImage = SceneKit.Quad("ActiveImage", button.transform, new Vector3(0, 0, -2), new Vector3(30, 30, 1), Color.white);
		}
		GameObject reset = Button("ResetAll", options.transform, new Vector3(-840, -60, 0), "Reset progress").gameObject;
		reset.AddComponent<ResetAllButton>();
		reset.AddComponent<HideButtonDuringTutorial>();

		SceneKit.Activate(camera, map, title, buttons.transform, transition, options.transform);
	}

	/// <summary>A button whose click calls Activate on the scripts added to it afterwards.</summary>
	static GenericButton Button(string name, Transform parent, Vector3 position, string label)
	{
		GameObject go = SceneKit.Obj(name, parent, position);
		go.AddComponent<BoxCollider>();
		GenericButton button = go.AddComponent<GenericButton>();
		button._background = SceneKit.Quad("Background", go.transform, Vector3.zero, new Vector3(label.Length * 18 + 40, 60, 1), new Color(0.4f, 0.3f, 0.6f));
		button._onPress = new Signal { target = go, method = "Activate" };
		SceneKit.Text("Label", go.transform, new Vector3(0, 0, -1), label);
		return button;
	}

	static ScreenTransition.ScreensToTransition Slide(GameObject toMove, Vector3 toMoveTo)
	{
		return new ScreenTransition.ScreensToTransition { _toMove = toMove, _toMoveTo = toMoveTo, _tweenType = TweenAlgorithms.TweenType.EaseInCubic };
	}
}
