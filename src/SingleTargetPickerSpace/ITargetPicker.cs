/*
 * Target picking: BeginPicking takes both sides, the picking character and a completion callback;
 * ConfirmPick takes both sides again; Targets holds the resulting characters.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SingleTargetPickerSpace {

    public delegate void FinishedPickingTarget();
}

public interface ITargetPicker {
    void BeginPicking(List<CombatCharacter> allies, List<CombatCharacter> enemies, CombatCharacter picker, SingleTargetPickerSpace.FinishedPickingTarget finishedPickingCallback);
    void ConfirmPick(List<CombatCharacter> allies, List<CombatCharacter> enemies);
    List<CombatCharacter> Targets { get; }
}
