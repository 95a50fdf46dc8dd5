/*
 * Hands shared game services to the static fields of the factory classes, so their static creation
 * methods can use them later without being passed references. Each Register method stores one
 * instance in one or more factories, either by writing a public static field or by calling that
 * factory's own register method. Calling a method again overwrites the earlier value. Nothing here
 * is read back, so the only ordering rule is that a service must be registered before any factory
 * method that dereferences it runs.
 */
using UnityEngine;

// master script that registers all the factories with scripts they need
public class FactoryRegistrationManager : MonoBehaviour {
	
	#region static methods to register factories with their dependencies
	public static void RegisterTurnManager(TurnManager turnManager) {
		CharacterFactory.RegisterTurnManager(turnManager);
		TileFactory.RegisterTurnManager(turnManager);
		// LocationFactory.FinishLocation subscribes each new location's EndTurn to this manager,
		// so this must be set before any CreateLocation call.
		LocationFactory._turnManager = turnManager;
	}

	public static void RegisterPathfinder(MagicWorldPathfinding pathfinder) {
		CharacterFactory.RegisterPathfinder(pathfinder);
	}

	/// <summary>
	/// TileFactory passes this character into every GridBox it creates through Init, so grid boxes
	/// built before this call receive null.
	/// </summary>
	public static void RegisterPlayerCharacter(PlayerCharacter pc) {
		TileFactory.RegisterPlayerCharacter(pc);
		EventRewardFactory._playerCharacter = pc;
		ActionPurchaserFactory._playerCharacter = pc;
		ScoreSystemFactory._pc = pc;
		StoryEventConstraintFactory._sorcererMapCharacter = pc;
	}

	public static void RegisterPlayerGameObject(GameObject pcGo) {
		CameraFactory.RegisterPlayerGameObject(pcGo);
	}

	public static void RegisterSoulEater(SoulEater soulEater) {
		EventRewardFactory._soulEater = soulEater;
		EnemyEncounterManager._soulEater = soulEater;
		RandomEncounterGeneratorFactory._soulEater = soulEater;
		ActionPurchaserFactory.RegisterSoulEater(soulEater);
	}

	/// <summary>
	/// MagicEnemyFactory declares its field as ISorcererManaSystem, so the concrete system is
	/// stored there through that interface. CreateFloatingEye hands it to each BurnManaAction at
	/// construction, and ShadowManaFactory.AddShadowManaToGame dereferences it.
	/// </summary>
	public static void RegisterManaSystem(SorcererManaSystem manaSystem) {
		EventRewardFactory._manaSystem = manaSystem;
		BuildingFactory._manaSystem = manaSystem;
		MagicEnemyFactory._manaSystem = manaSystem;
		ShadowManaFactory._manaSystem = manaSystem;
		CombatFactory._manaSystem = manaSystem;
		SorcererArtifactFactory._manaSystem = manaSystem;
		SorcererSpellFactory._manaSystem = manaSystem;
	}

	/// <summary>
	/// ScoreSystemFactory.CreateScoreSystem reads UISpellList from this object, so calling it
	/// before this registration throws a NullReferenceException.
	/// </summary>
	public static void RegisterLevelUpSystem(SorcererLevelUpSystem levelUpSystem) {
		EventRewardFactory._levelUpSystem = levelUpSystem;
		EnemyEncounterManager._levelSystem = levelUpSystem;
		BuildingFactory._levelUpSystem = levelUpSystem;
		ScoreSystemFactory._levelUpSystem = levelUpSystem;
	}

	/// <summary>
	/// LocationFactory uses the map twice per location: it goes into the new LocationStatus, and it
	/// receives the SetPositionToEvented call.
	/// </summary>
	public static void RegisterWorldMap(WorldMap worldMap) {
		LocationManager._worldMap = worldMap;
		LocationFactory._worldMap = worldMap;
		CharacterFactory._worldMap = worldMap;
	}

	public static void RegisterInfluenceManager(InfluenceManager influenceManager) {
		EventRewardFactory._influenceManager = influenceManager;
		BuildingFactory._influenceManager = influenceManager;
		ScoreSystemFactory._influenceManager = influenceManager;
		SorcererArtifactFactory._influenceManager = influenceManager;
	}

	public static void RegisterNotorietyManager(NotorietyManager notorietyManager) {
		EventRewardFactory._notorietyManager = notorietyManager;
		BuildingFactory._notorietyManager = notorietyManager;
		ScoreSystemFactory._notorietyManager = notorietyManager;
		StoryEventConstraintFactory._notorietyManager = notorietyManager;
	}

	/// <summary>
	/// Every LocationStatus built by LocationFactory.CreateLocation is registered with this
	/// manager.
	/// </summary>
	public static void RegisterEnemyUnitSpawnManager(EnemyUnitSpawnManager enemyUnitSpawnManager) {
		LocationFactory._spawnManager = enemyUnitSpawnManager;
		StoryMomentFactory._unitSpawnManager = enemyUnitSpawnManager;
	}

	public static void RegisterCapturedManager(CapturedManager capturedManager) {
		EventRewardFactory._capturedManager = capturedManager;
	}
	
	public static void RegisterMessageManager(MessageManager messageManager) {
		//no fields referenced this object, but no reason it should be deleted
	}

	public static void RegisterPlayerFollowingCamera(PlayerFollowingCamera camera) {
		CapturedLocationVisualsFactory._camera = camera;
	}

	public static void RegisterRandomEncounterGenerator(RandomEncounterGenerator reg) {
		EventRewardFactory._randomEncounterGenerator = reg;
	}

	public static void RegisterScoreSystem(ScoreSystem ss) {
		EndGameScreenFactory._scoreSystem = ss;
	}

	public static void RegisterCombatSorcerer(CombatCharacter cc) {
		EventRewardFactory._sorcerer = cc;
	}

	public static void RegisterStoryEventVariables(StoryEventVariables variables) {
		StoryEventConstraintFactory._variables = variables;
		EventRewardFactory._variables = variables;
	}

	public static void RegisterStoryEventSystem(StoryEventSystem ses) {
		StoryFactory._ses = ses;
	}

	/// <summary>
	/// The combat hand and the world hand are separate CardHand instances. SorcererArtifactFactory
	/// keeps them in two fields, while CombatFactory receives only the combat one.
	/// </summary>
	public static void RegisterCombatCardHand(CardHand combatCardHand) {
		CombatFactory._combatCardHand = combatCardHand;
		SorcererArtifactFactory._combatCardHand = combatCardHand;
	}

	public static void RegisterWorldCardHand(CardHand worldCardHand) {
		SorcererArtifactFactory._worldCardHand = worldCardHand;

	}

	public static void RegisterShadowMana(ShadowManaSource shadowManaSource) {
		ActionPurchaserFactory._shadowManaSource = shadowManaSource;
		SorcererSpellFactory._shadowManaSource = shadowManaSource;
	}

	public static void RegisterArcaneManager(ArcaneManager arcane) {
		ActionPurchaserFactory._arcane = arcane;
		SorcererSpellFactory._arcane = arcane;
	}

	public static void RegisterSpellList(SpellList spellList) {
		SorcererArtifactFactory._spellList = spellList;
	}

	public static void RegisterSorcererGameModule(SorcererGameModule gameModule) {
		EndGameScreenFactory._gameModule = gameModule;
	}
	#endregion
}
