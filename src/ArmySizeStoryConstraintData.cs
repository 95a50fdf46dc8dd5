/*
 * Serialized slot requirement, 1 unless changed, which the factory turns into an army-size
 * constraint.
 */
using UnityEngine;

public class ArmySizeStoryConstraintData : StoryEventConstraintData
{
    public int _amountUnderMaxSize = 1;
    public override StoryEventConstraint CreateConstraint()
    {
        return StoryEventConstraintFactory.CreateArmySizeStoryConstraint(_amountUnderMaxSize);
    }
}
