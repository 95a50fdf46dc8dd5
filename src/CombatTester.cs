/*
 * Runs a test fight: the attackers passed to Setup face the formation built by the serialized
 * encounter data, and the driver is ticked each frame. Unlike CombatOwner, it registers for
 * completion before BeginCombat and destroys nothing, only cleaning up once the visuals close.
 */
using System.Xml.Serialization;
using UnityEngine;

public class CombatTester: MonoBehaviour
{
    public CombatEncounterData _testEncounter;

    public void Setup(CombatFormation attackers)
    {
        _attackers = attackers;
        
        CombatFormation defenders = _testEncounter.CreateFormation();

        _combatDriver = CombatFactory.CreateCombatDriver(_attackers, defenders);
        _combatDriver.RegisterToCombatFinishedEvent(CombatFinished);
        _combatDriver.BeginCombat();
    }


    private CombatDriver _combatDriver;

    void Update()
    {
        _combatDriver.Update();
    }

    void CombatFinished()
    {
        _combatDriver.CombatModule.Visuals.CloseCombat(CombatFinishedClosing);
    }

    void CombatFinishedClosing()
    {
        _combatDriver.CleanupCombat();
    }

    private CombatFormation _attackers;
}
