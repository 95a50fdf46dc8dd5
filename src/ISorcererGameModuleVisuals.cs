/*
 * Sorcerer module display, set up through Init with the sorcerer and notoriety and influence
 * managers, that shows notoriety messages, a psychometer and turn starts and creates
 * ArcaneVisuals.
 */
using UnityEngine;

public interface ISorcererGameModuleVisuals {

    void Init(CombatCharacter sorcerer, NotorietyManager notorietyManager, InfluenceManager _influenceManager);
    void CreateNotorietyMessage(string message);
    void SetupPsychometer(PsychometerManager psychometerManager);

    ArcaneVisuals CreateArcaneVisuals();

    void TurnBegan();
}
