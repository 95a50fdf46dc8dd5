/*
 * Builds and runs one game session. Start reads the chosen character and daily-challenge flag from
 * BetweenSceneData and the tutorial state, then schedules CreateGame one second later. CreateGame
 * seeds the random generator and builds the turn manager, world map, sorcerer game module, story,
 * encounters, score system and camera, and finally starts the turns. A timed chain of Invokes
 * follows: the camera is held on the capital city for 5.25 seconds, ReleaseCamera then shows the
 * UI, and half a second later ShowPaths allows movement and runs the combat tester or the
 * character's opening event. Update does nothing until _setup is set at the end of CreateGame, so
 * per-frame turn and module updates never reach objects that are not yet built.
 */
using UnityEngine;
using System;

public class Game : MonoBehaviour {
	/// <summary>
	/// Map dimensions, passed to WorldMap.Init in an order chosen by a coin flip in CreateGame.
	/// </summary>
	const int _longSideLength = 50;
	const int _shortSideWidth = 30;
	public TileCreator _tileCreator;
	public PlayerCharacter _playerPrefab;

	public bool _testCombat;

	WorldMap _worldMap;

	TurnManager _turnManager;

	IGameModule _gameModule;

	PlayerFollowingCamera _playerCamera;

	ScoreSystem _scoreSystem;

	public enum CharacterType { Lich, Battlemage, Psychomancer, Illusionist, Archmage, None}

	/// <summary>
	/// Used when BetweenSceneData holds None; a daily challenge overwrites it with a seeded random
	/// pick.
	/// </summary>
	public CharacterType _activeType = CharacterType.Lich;

	public bool _tutorial;
	public bool _dailyChallenge;

	[System.Serializable]
	public class CharacterOpeningEvents {
		public EventData _event;
		public CharacterType _character;
	}
	/// <summary>
	/// Inspector-set list; RunOpeningEvent fires every entry whose _character matches _activeType,
	/// so no match runs nothing and duplicate matches each run.
	/// </summary>
	public CharacterOpeningEvents[] _openingEvents;

	public GameObject _black;

	public TextMesh _loadingWords;

	/// <summary>
	/// Set only after CreateGame has built everything; Update returns early until then.
	/// </summary>
	public bool _setup;

	// Use this for initialization
	public void Start () {
		if (BetweenSceneData.Instance._characterType != CharacterType.None) {
			_activeType = BetweenSceneData.Instance._characterType;
		}
		_dailyChallenge = BetweenSceneData.Instance._isDailyChallenge;
		
		// A _tutorial ticked in the inspector stays on; otherwise the saved tutorial state
		// decides.
		if (!_tutorial) {
			_tutorial = SaveSystem.IsInTutorial();
		}
		// Because of this one-second delay, Update sees _setup false and skips its frames until
		// CreateGame finishes.
		Invoke("CreateGame", 1.0f);
	}

	void CreateGame() {
		// Tutorial games reseed from one of these five fixed seeds, so a tutorial run always draws
		// one of five fixed random sequences.
		int[] tutorialSeeds = { 10, 18, 19, 21, 23 };
		if (_tutorial) {
			UnityEngine.Random.seed = tutorialSeeds[UnityEngine.Random.Range(0, tutorialSeeds.Length)];
		}
		
		// Runs after the tutorial branch, so if both flags are set the daily seed replaces the
		// tutorial one.
		if (_dailyChallenge) {
			// Every player gets the same seed on the same local date, e.g. day 45 gives 450000
			// plus the year. The character pick below draws from that seed, and it spans all six
			// enum values including None, which GetSubModule maps to LichModule.
			UnityEngine.Random.seed = DateTime.Now.DayOfYear * 10000 + DateTime.Now.Year;
			var charTypes = Enum.GetValues(typeof(CharacterType));
			_activeType = (CharacterType)charTypes.GetValue(UnityEngine.Random.Range(0, charTypes.Length));
		}
		
		DecisionMaker.SetRandom(new UnityRandom());
		_turnManager = new TurnManager();
		FactoryRegistrationManager.RegisterTurnManager(_turnManager);
		// TurnBegan forwards each turn start to the game module; it is registered here, well
		// before Begin is called at the end.
		_turnManager.RegisterToTurnBeginEvent(TurnBegan);
		
		_worldMap = new WorldMap();
		TileManager tileManager = new TileManager(_tileCreator, _worldMap);
		if (UnityEngine.Random.value > 0.5f ) {
			_worldMap.Init(tileManager, _longSideLength, _shortSideWidth);
		} else {
			_worldMap.Init(tileManager, _shortSideWidth, _longSideLength);
		}
		_worldMap.CreateMap();
		
		GameObject modulePrefab = Instantiate(Resources.Load("Prefabs/SorcererGameModule")) as GameObject;
		SorcererGameModule sgm = new SorcererGameModule(_worldMap, modulePrefab.GetComponent<SorcererGameModuleVisuals>(), GetSubModule(), _tutorial);		
		_gameModule = sgm;
		// Sized from the map after CreateMap and before BeginGame.
		Grid.Init(_worldMap.GetWidth(), _worldMap.GetHeight());
		_gameModule.BeginGame();

		StorySystemFactory.CreateStorySystem(_gameModule.GetPlayer());
		// Needs the player position, so it must come after BeginGame.
		WorldEncounterCreator encounterCreator = new WorldEncounterCreator(_worldMap, sgm.GetSoulEater(), sgm.GetLevelUpSystem(), _gameModule.GetPlayerPosition());
		encounterCreator.CreateCombatEncounters();

		_scoreSystem = ScoreSystemFactory.CreateScoreSystem();
		_playerCamera = CameraFactory.CreatePlayerFollowingCamera();
		FactoryRegistrationManager.RegisterPlayerFollowingCamera(_playerCamera);
		// Turns start only once the module, encounters, score system and camera exist.
		_turnManager.Begin();

		CleanupLoadingVisuals();
		_setup = true;
		
		MusicManager.Instance.PlayInGameMusic();
		// Pins the camera on the capital city; ReleaseCamera frees it 5.25 seconds later, and
		// paths stay hidden until ShowPaths.
		_playerCamera.SetForcedGoalPosition(_worldMap.GetCapitalCityLocation(), 0.0f);
		Grid.DontShowPaths();
		Invoke("ReleaseCamera", 5.25f);
	}
	
	void ReleaseCamera() {
		_playerCamera.ReleaseForcedGoalPosition();
		_gameModule.ShowUI();

		Invoke("ShowPaths", 0.5f);
	}
	void ShowPaths() {
		_gameModule.GetPlayer().AllowMovement();
		Grid.AllowPathsToShow();

		if (_testCombat) {
			TestCombat();
		} else {
			RunOpeningEvent();
		}
	}
	void RunOpeningEvent() {
		foreach(var opening in _openingEvents) {
			if (opening._character == _activeType) {
				opening._event.CreateEvent(null, () => {});
			}
		}
	}

	void CleanupLoadingVisuals() {
		MoveTo moveWordsScript = _loadingWords.gameObject.AddComponent<MoveTo>();
		// The loading text eases out to this fixed point over one second while the black overlay
		// fades out after a half-second delay.
		moveWordsScript._endPosition = new Vector3(-240.0f, -50.0f, -1000.0f);
		moveWordsScript._duration = 1.0f;
		moveWordsScript._tweenType = TweenAlgorithms.TweenType.EaseInCubic;
		
		ColorTo blackFader = _black.AddComponent<ColorTo>();
		// Keeps the overlay's current colour and only sends its alpha to zero.
		blackFader._endColor = _black.renderer.material.color;
		blackFader._endColor.a = 0.0f;
		blackFader._duration = 1.0f;
		blackFader._delay = 0.5f;
	}

	public ISorcererSubModule GetSubModule() {
		// None and any unlisted value fall through to the default LichModule.
		switch(_activeType) {
		case CharacterType.Lich:
			return new LichModule();
		case CharacterType.Battlemage:
			return new BattlemageModule();
		case CharacterType.Psychomancer:
			return new PsychomancerModule();
		case CharacterType.Illusionist:
			return new IllusionistModule();
		case CharacterType.Archmage:
			return new ArchmageModule();
			default:
			return new LichModule();
		}
	}

	void TestCombat() {
		GameObject combatTester = Instantiate(Resources.Load("Debug/CombatTester")) as GameObject;
		CombatTester tester = combatTester.GetComponent<CombatTester>();

		tester.Setup( _gameModule.GetPlayer().Formation );
	}
	
	// Update is called once per frame
	public void Update () {
		if (!_setup) return;

		_turnManager.Update(Time.deltaTime);

		_gameModule.Update();
	}

	public void TurnBegan() {
		_gameModule.TurnBegan();
	}
}
