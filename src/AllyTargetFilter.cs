/*
 * Offers the allies list itself, unchanged, as the choices that the base class's back-row
 * filtering starts from.
 */
using System.Collections.Generic;

public class AllyTargetFilter : BaseTargetFilter
{
    public AllyTargetFilter(params ITargetFilterRule[] targetFilterRules): base(targetFilterRules) { }

    protected override List<CombatCharacter> FilterBeforeBackRowFiltering(List<CombatCharacter> allies, List<CombatCharacter> enemies)
    {
        return allies;
    }
}
