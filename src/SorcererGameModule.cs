/*
 * Builds and wires the sorcerer game mode. The constructor creates the mana system, the sorcerer
 * chosen by the sub-module, the player map character, soul eater, influence, enemy spawning and
 * notoriety, and registers them with the factory registry and global player. BeginGame then places
 * the player and creates the spell picker, level-up system, spells and artifacts. The host drives
 * the mode afterwards through TurnBegan, Update, ShowUI and WinGame.
 */
using UnityEngine;

public class SorcererGameModule : IGameModule
{
	private WorldMap _worldMap;
	private PlayerCharacter _pc;
	private SorcererManaSystem _sorcererManaSystem;
	private SoulEater _soulEater;
	private WorldSpellPicker _worldSpellPicker;
	private CombatCharacter _combatSorcerer;
	private SorcererLevelUpSystem _sorcererLevelUpSystem;
	private ISorcererGameModuleVisuals _visuals;
	private EnemyUnitSpawnManager _enemyUnitSpawnManager;
	private CardHand _cardHand;
	private SorcererUIManager _uiManager;
	private NotorietyManager _notorietyManager;
	private InfluenceManager _influenceManager;
	private ISorcererSubModule _sorcererSubModule;
	private GameObject _soulManagementSheetGo;
	private GameObject _manaVisualsGo;
	private bool _isTutorial;
	private SaveSystemUnlocker _saveSystemUnlocker;

	public SorcererGameModule(WorldMap worldMap, ISorcererGameModuleVisuals visuals, ISorcererSubModule sorcererSubModule, bool tutorial) {
		_isTutorial = tutorial;
		_worldMap = worldMap;
		_sorcererSubModule = sorcererSubModule;
		FactoryRegistrationManager.RegisterSorcererGameModule(this);

		_manaVisualsGo = Object.Instantiate(Resources.Load("UI/ManaUI")) as GameObject;
		// The mana system comes first because the sorcerer, the soul eater, and later the spell
		// picker and level-up system all take it.
		_sorcererManaSystem = new SorcererManaSystem(_manaVisualsGo.GetComponent<SorcererManaSystemVisuals>());

		FactoryRegistrationManager.RegisterManaSystem(_sorcererManaSystem);

		_uiManager = new SorcererUIManager();
		// The sub-module decides which sorcerer variant is created; the player map character below
		// is built from its name and combat character.
		_combatSorcerer = _sorcererSubModule.CreateSorcerer(_sorcererManaSystem, _uiManager.CombartCardHand, _uiManager.WorldCardHand, _uiManager.CombatSpellsTab, _uiManager.WorldSpellsTab, _uiManager.EndTurnButton);
		FactoryRegistrationManager.RegisterCombatSorcerer(_combatSorcerer);
		GlobalPlayer.PlayerCombatCharacter = _combatSorcerer;
		new GameOverManager(_combatSorcerer);

		_pc = CharacterFactory.CreatePlayer(_combatSorcerer.Name, _combatSorcerer, worldMap);
		_pc.Formation.MaxArmySize = 6;
		GlobalPlayer.PlayerMapCharacter = _pc;

		GameObject soulEater = Object.Instantiate(Resources.Load("Prefabs/SoulEaterVisuals")) as GameObject;
		_soulManagementSheetGo = Object.Instantiate(Resources.Load("UI/SoulsStuff")) as GameObject;
		_soulEater = new SoulEater(0, _pc, _combatSorcerer, soulEater.GetComponent<SoulEaterVisuals>(), _sorcererManaSystem, _soulManagementSheetGo.GetComponent<SoulManagementSheet>());

		FactoryRegistrationManager.RegisterSoulEater(_soulEater);

		_influenceManager = new InfluenceManager(new InfluenceVisuals(_uiManager));

		RandomEncounterGenerator randomEncounterGenerator = RandomEncounterGeneratorFactory.CreateRandomEncounterGenerator();
		FactoryRegistrationManager.RegisterRandomEncounterGenerator(randomEncounterGenerator);

		// The spawn manager must exist before the notoriety manager, which hands it to its event
		// manager.
		_enemyUnitSpawnManager = new EnemyUnitSpawnManager(_pc, randomEncounterGenerator);

		_notorietyManager = new NotorietyManager(new NotorietyVisuals(_uiManager), _enemyUnitSpawnManager);
		_pc.SetNotorietyManager(_notorietyManager);

		_visuals = visuals;
		// The visuals subscribe to notoriety events here. They must therefore be initialised after
		// the notoriety manager and before the sub-module adds a psychometer to them.
		_visuals.Init(_combatSorcerer, _notorietyManager, _influenceManager);

		_sorcererSubModule.SetupVisuals(_visuals, _sorcererManaSystem, _combatSorcerer);

		new HealAbility(_soulEater, _pc, _combatSorcerer, new HealVisuals(_soulManagementSheetGo.GetComponent<SoulManagementSheet>()));

		CapturedVisuals capturedVisuals = (Object.Instantiate(Resources.Load("UI/CapturedVisuals")) as GameObject).GetComponent<CapturedVisuals>();
		// Clicking a captured location's tab hides the panel again.
		capturedVisuals.Init(capturedVisuals.Hide);
		new CapturedManager(capturedVisuals, _uiManager);

		// Created last, after the notoriety manager it takes.
		_saveSystemUnlocker = new SaveSystemUnlocker(_notorietyManager);
	}

	public void BeginGame()
	{
		Vector2 spawnTile = _worldMap.GetRandomSpawnTile();
		_pc.Teleport(spawnTile);
		_pc.Teleport(spawnTile);

		// The spell picker must exist before the level-up system, whose constructor takes it.
		CreateSpellPicker();
		SetupLevelupSystem(_uiManager);

		ArmySheet armySheet = CreateArmySheet();
		_uiManager.SetupArmyStatsTab(armySheet, _pc, _sorcererLevelUpSystem);

		_saveSystemUnlocker.GameBegan();
	}

	private ArmySheet CreateArmySheet()
	{
		GameObject armySheetGo = Object.Instantiate(Resources.Load("UI/ArmySheet")) as GameObject;
		ArmySheet armySheet = armySheetGo.GetComponent<ArmySheet>();
		armySheet.Init(_pc.Formation, _combatSorcerer);

		return armySheet;
	}

	private void CreateSpellPicker() {
		GameObject go = new GameObject();
		_worldSpellPicker = go.AddComponent<WorldSpellPicker>();
		_worldSpellPicker.Init(_uiManager.WorldCardHand, _sorcererManaSystem, _soulEater, _pc.Formation);
	}

	private void SetupLevelupSystem(SorcererUIManager uiManager) {
		CreateLevelupSystem(uiManager);
		_sorcererSubModule.SetupSpells(_sorcererLevelUpSystem, _combatSorcerer, _worldSpellPicker, _pc, _worldMap, _sorcererManaSystem, _soulEater);

		// The spell list is set on the UI before artifacts are added, because SetupArtifacts
		// receives that same list.
		_uiManager.SetSpellList(_sorcererLevelUpSystem.UISpellList);

		_sorcererSubModule.SetupArtifacts(_sorcererLevelUpSystem, _sorcererManaSystem, _soulEater, _uiManager, _sorcererLevelUpSystem.UISpellList, _combatSorcerer, _notorietyManager);

		_sorcererLevelUpSystem.UISpellList.SetSpellsTab(uiManager.SpellsTab);
	}

	private void CreateLevelupSystem(SorcererUIManager uiManager) {
		_sorcererLevelUpSystem = new SorcererLevelUpSystem(_combatSorcerer, _worldSpellPicker, _soulEater, _sorcererManaSystem, new UnityRandom(), _pc, _uiManager.CombartCardHand, _uiManager);
		FactoryRegistrationManager.RegisterLevelUpSystem(_sorcererLevelUpSystem);
	}

	public void TurnBegan() {
		// The start of a turn closes out the previous one for notoriety, adding its per-turn gain,
		// and for influence.
		_notorietyManager.EndTurn();
		_influenceManager.EndTurn();
		_visuals.TurnBegan();
	}

	public SoulEater GetSoulEater() {
		return _soulEater;
	}

	public SorcererLevelUpSystem GetLevelUpSystem() {
		return _sorcererLevelUpSystem;
	}

	public Vector2 GetPlayerPosition() {
		return _pc.GraphPosition;
	}

	public void Update() {
		_uiManager.Update();
	}

	public PlayerCharacter GetPlayer() {
		return _pc;
	}

	public void ShowUI()
	{
		// The tutorial skips sliding in the main UI and soul sheet, but the mana display and the
		// visuals still animate into place.
		if (!_isTutorial)
		{
			_uiManager.ScootIn();
			_soulManagementSheetGo.GetComponent<SoulManagementSheet>().ScootIn();
		}

		MoveTo mgo = _manaVisualsGo.AddComponent<MoveTo>();
		mgo._endPosition = new Vector3(-111, 92, -5.75f);
		mgo._duration = 0.5f;

		// Requires the visuals implementation to be a Component. Each call adds a new MoveTo that
		// tweens over half a second.
		mgo = (_visuals as Component).gameObject.AddComponent<MoveTo>();
		mgo._endPosition = new Vector3(0, 0, 0);
		mgo._duration = .5f;
	}

	public void WinGame() {
		_saveSystemUnlocker.GameWon();
	}
}
