/*
 * Owns one world-map combat. Init builds and starts a driver from the two map characters'
 * formations, registers for completion and raises the world combat-started event, and Update ticks
 * the driver every frame. On completion, any formation with no living members is marked killed and
 * its map character destroyed. The visuals then close, and the closing handler raises the finished
 * event, cleans up, destroys this object and runs the callback.
 */
using UnityEngine;

public class CombatOwner : MonoBehaviour
{
    public delegate void CombatFinishedDelegate();

    private CombatDriver _combatDriver;
    private MapCharacter _attacker;
    private MapCharacter _defender;
    private CombatFinishedDelegate _callback;

    public CombatOwner()
    {
    }

    public void Init(MapCharacter attacker, MapCharacter defender, CombatFinishedDelegate callback=null)
    {
        _combatDriver = CombatFactory.CreateCombatDriver(attacker.Formation, defender.Formation);
        _combatDriver.BeginCombat();
        _combatDriver.RegisterToCombatFinishedEvent(CombatFinished);

        _attacker = attacker;
        _defender = defender;

        _callback = callback;

        WorldEventsManager.CallCombatStartedEvent(_attacker.Formation, _defender.Formation);
    }

    void Update()
    {
        _combatDriver.Update();
    }

    void CombatFinished()
    {
        if(_attacker.Formation.IsFinished())
        {
            _attacker.Formation.Killed();
            CharacterFactory.DestroyCharacter(_attacker);
        }
        
        if(_defender.Formation.IsFinished())
        {
            _defender.Formation.Killed();
            CharacterFactory.DestroyCharacter(_defender);
        }

        _combatDriver.CombatModule.Visuals.CloseCombat(CombatFinishedClosing);
    }

    void CombatFinishedClosing()
    {
        WorldEventsManager.CallCombatFinishedEvent(_attacker.Formation, _defender.Formation);

        _combatDriver.CleanupCombat();

        // Unity's Destroy takes effect after the current frame, so the callback below still runs.
        Destroy(gameObject);
        if(_callback != null)
            _callback();
    }
}
