/*
 * Spawns map characters. Each one loads an art prefab by name, gets a MapCharacterVisuals
 * component added, and is built around the statically registered turn manager and pathfinder. The
 * Register methods and the public _worldMap field must be filled before any creation. CreatePlayer
 * stores the player in _pc, and it must run before the chasing enemy creators, which hand _pc to
 * their enemies. The fire imp and the event-spawning enemy receive callbacks defined here that act
 * on a pair of map characters.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;


public class CharacterFactory 
{
    static TurnManager _turnManager;
    static MagicWorldPathfinding _pathfinder;
    static PlayerCharacter _pc;
    /// <summary>
    /// No Register method sets this field. CreatePlayer uses its own worldMap argument, while every
    /// other map-character creator reads this field.
    /// </summary>
    static public WorldMap _worldMap;

    public static void RegisterTurnManager (TurnManager turnManager)
    {
        _turnManager = turnManager;
    }
    
    public static void RegisterPathfinder (MagicWorldPathfinding pathfinder)
    {
        _pathfinder = pathfinder;
    }
    
    public static PlayerCharacter CreatePlayer (string artName, CombatCharacter formationBase, WorldMap worldMap)
    {
        GameObject visuals = SetupVisuals (artName);

        // The visuals GameObject and then the finished character are both registered with
        // FactoryRegistrationManager, and the character is also kept in _pc for later chasing
        // enemies.
        FactoryRegistrationManager.RegisterPlayerGameObject (visuals);
        CombatFormation formation = new CombatFormation ();
        formation.AddCharacter (formationBase);
        PlayerCharacter character = new PlayerCharacter (_turnManager, 
                                                        _pathfinder,
                                                        visuals.GetComponent <MapCharacterVisuals> (),
                                                        formation,
                                                        worldMap,
                                                        SFXAudioManager.Instance);

        FactoryRegistrationManager.RegisterPlayerCharacter (character);
        _pc = character;
        return character;
    }

    public static ChasingEnemyCharacter CreateChasingEnemy (string artName, CombatFormation formation)
    {
        GameObject visuals = SetupVisuals (artName);

        ChasingEnemyCharacter enemy = new ChasingEnemyCharacter (_turnManager, _pathfinder, 
                                        visuals.GetComponent<MapCharacterVisuals> (), formation, _pc, _worldMap);

        return enemy;
    }
    
    static GameObject SetupVisuals (string artName)
    {
        // The path is Prefabs/CharacterArt/ plus the art name, so "FireImp" loads
        // Prefabs/CharacterArt/FireImp. The MapCharacterVisuals added here is what callers then
        // fetch with GetComponent.
        GameObject visuals = GameObject.Instantiate (Resources.Load ("Prefabs/CharacterArt/" + artName)) as GameObject;
        visuals.AddComponent <MapCharacterVisuals> ();
        return visuals;
    }

    public static MapCharacter CreateMapCharacter (string artName, CombatFormation formation, out GameObject visualGo)
    {
        GameObject visuals = SetupVisuals (artName);
        MapCharacter character = new MapCharacter (_turnManager, TurnType.Monster, _pathfinder, 
                                        visuals.GetComponent <MapCharacterVisuals> (), formation, _worldMap);
        // The GameObject is handed back through the out parameter so that callers can keep hold of
        // the visuals.
        visualGo = visuals;
        return character;
    }

    public static TurnDelayer CreateTurnDelayer (float delayTime)
    {
        TurnDelayer delay = new TurnDelayer (_turnManager, delayTime);
        return delay;
    }

    public static void DestroyCharacter (MapCharacter character)
    {
        MapCharacterVisuals visuals = character.Visuals as MapCharacterVisuals;
        // Visuals that are null or not a MapCharacterVisuals leave the GameObject in place, but
        // character.Destroy runs in every case.
        if (visuals != null)
        {
            GameObject.Destroy (visuals.gameObject);
        }
        character.Destroy ();
    }

    public static MapCharacter CreateFireImp ()
    {
        GameObject visuals = SetupVisuals ("FireImp");
        // The imp starts with an empty formation.
        CombatFormation formation = new CombatFormation ();
        ChasingMultiTargetEnemyCharacter imp = 
            new ChasingMultiTargetEnemyCharacter (_turnManager, _pathfinder, 
                                                  visuals.GetComponent<MapCharacterVisuals> (), 
                                                  formation, _worldMap, GetChasingEnemies, ImpDamagesOpponents);

        return imp;
    }

    static List <MapCharacter> GetChasingEnemies ()
    {
        // Objects that are not a MapCharacter become null after the as cast. RemoveAll then drops
        // those along with every MapCharacter that is not a ChasingEnemyCharacter, so a list
        // holding [chaser, plain MapCharacter, non-character] ends as [chaser].
        List <MapCharacter> chasingEnemies = new List <MapCharacter> (
            _turnManager.GetObjectsOfType (TurnType.Monster).Select (item => item as MapCharacter));

        chasingEnemies.RemoveAll (mc => (mc as ChasingEnemyCharacter) == null);
        return chasingEnemies;
    }

    static void ImpDamagesOpponents (MapCharacter imp, MapCharacter opponent)
    {
        // Every character in the opponent's formation takes 2 damage. The opponent is killed and
        // destroyed only if IsFinished then reports true, while the imp is destroyed in every
        // case.
        foreach (CombatCharacter character in opponent.Formation.Characters)
        {
            character.Damage (2);
        }
        if (opponent.Formation.IsFinished ())
        {
            opponent.Formation.Killed ();
            DestroyCharacter (opponent);
        }
        DestroyCharacter (imp);
        return;
    }

    
    public static MapCharacter CreateEventSpawningChasingEnemy (string visualsName, EventData eventData)
    {
        GameObject visuals = SetupVisuals (visualsName);
        
        CombatFormation formation = new CombatFormation ();
        
        
        return new ChasingEnemyNonCombatCharacter (_turnManager, _pathfinder,  visuals.GetComponent<MapCharacterVisuals> (),
                                                 formation, _pc, (MapCharacter me, MapCharacter target, System.Action callback) => 
                                                 {
                                                    // The lambda ignores its target and hands eventData,
                                                    // the enemy itself and the caller's callback on to
                                                    // the event flow.
                                                    SpawnEventAndDestroyMapCharacter (eventData, me, callback);
                                                  }, _worldMap);
        
        
    }
    
    static void SpawnEventAndDestroyMapCharacter (EventData eventData, MapCharacter mapCharacter, System.Action callback)
    {
        // CreateEvent receives null first. Its completion action destroys this map character and
        // only then calls the caller's callback.
        eventData.CreateEvent (null, () => 
                               {
            FinishMapCharacterEvent (mapCharacter, callback);
        });
    }
    
    static void FinishMapCharacterEvent (MapCharacter mapCharacter, System.Action callback)
    {
        DestroyCharacter (mapCharacter);
        callback ();
    }
}
