/*
 * An artifact whose trait shifts the per-turn notoriety change by a fixed delta while it is
 * equipped. The characters passed to ApplyTrait and RemoveTrait are ignored.
 */
using UnityEngine;

public class ChangeNotorietyPerTurnEffect : Artifact {

    NotorietyManager _notorietyManager;

    int _perTurnDelta;

    // -------------------------------------------------------------------------------------
    public ChangeNotorietyPerTurnEffect(NotorietyManager notorietyManager, int perTurnDelta, string name, string artName) : base (artName, name) {
        _notorietyManager = notorietyManager;
        _perTurnDelta = perTurnDelta;
    }

    // -------------------------------------------------------------------------------------
    public override void ApplyTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter) {
        _notorietyManager.ChangeNotorietyPerTurn(_perTurnDelta);
    }

    // -------------------------------------------------------------------------------------
    public override void RemoveTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter) {
        // Passes the exact negation of the value ApplyTrait passed, e.g. 2 on apply and -2 on
        // remove.
        _notorietyManager.ChangeNotorietyPerTurn(-_perTurnDelta);
    }
}
