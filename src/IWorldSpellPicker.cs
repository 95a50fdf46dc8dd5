/*
 * Takes world spells, with an optional Vector3 start position.
 */
using UnityEngine;

public interface IWorldSpellPicker {

    void AddSpell(IWorldSpell newSpell);
    void AddSpell(IWorldSpell newSpell, Vector3 startPosition);
}
