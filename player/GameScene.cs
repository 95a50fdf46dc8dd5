using System;
using UnityEngine;

/// <summary>
/// The game scene: the loading screen, the PrefabHolder and the Game, which builds the rest a second
/// after it starts.
/// </summary>
static class GameScene
{
	public static Game Build()
	{
		GameObject black = SceneKit.Cameras(Color.black);
		TextMesh loadingWords = SceneKit.Text("LoadingWords", null, new Vector3(0, -50, -1000), "Loading...");

		PrefabHolder holder = SceneKit.Obj("PrefabHolder", null, Vector3.zero).AddComponent<PrefabHolder>();
		holder._playerFollowingCamera = SceneKit.Load("Prefabs/PlayerFollowingCamera").GetComponent<Camera>();
		holder._unmovingCamera = SceneKit.Load("Prefabs/UnmovingCamera").GetComponent<Camera>();
		holder._gridBoxPrefab = SceneKit.Load("Prefabs/GridBox");

		Game game = SceneKit.Obj("Game", null, Vector3.zero).AddComponent<Game>();
		game._tileCreator = SceneKit.Tiles(game.transform);
		game._black = black;
		game._loadingWords = loadingWords;
		Game.CharacterType[] classes = { Game.CharacterType.Lich, Game.CharacterType.Battlemage, Game.CharacterType.Psychomancer, Game.CharacterType.Illusionist, Game.CharacterType.Archmage };
		game._openingEvents = Array.ConvertAll(classes, type => new Game.CharacterOpeningEvents { _character = type, _event = SceneKit.Load("Events/Opening" + type).GetComponent<EventData>() });

		SceneKit.Activate(loadingWords, holder, game);
		return game;
	}
}
