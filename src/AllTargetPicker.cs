/*
 * Picks every character the filter offers in one step, with no choice involved. Just before
 * execution, ConfirmPick drops null and dead characters from that same list.
 */
using System.Collections.Generic;

public class AllTargetPicker : ITargetPicker
{
    public AllTargetPicker(ITargetFilter filter)
    {
        Filter = filter;
    }

    public List<CombatCharacter> Targets { get; protected set; }
    protected ITargetFilter Filter { get; private set; }

    public virtual void BeginPicking(List<CombatCharacter> allies, List<CombatCharacter> enemies, CombatCharacter picker, SingleTargetPickerSpace.FinishedPickingTarget finishedPickingCallback)
    {
        Targets = Filter.FilterTargetChoices(allies, enemies);
        // The callback runs before BeginPicking returns, so the picking is synchronous.
        finishedPickingCallback();
    }

    public void ConfirmPick(List<CombatCharacter> allies, List<CombatCharacter> enemies)
    {
        Targets.RemoveAll(character => character == null || character.IsDead);
    }
}
