/*
 * Serialized tier and threshold bounds, handed to the factory unrolled, for building a notoriety
 * constraint.
 */
using UnityEngine;

public class NotorietyStoryConstraintData : StoryEventConstraintData
{
    public CombatEncounterData.EncounterDifficulty _notorietyExpected;
    public int _minValue;
    public int _maxValue;

    public override StoryEventConstraint CreateConstraint()
    {
        return StoryEventConstraintFactory.CreateNotorietyStoryConstraint(_notorietyExpected, _minValue, _maxValue);
    }
}
