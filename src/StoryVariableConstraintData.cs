/*
 * Serialized variable name and expected value, passed to the factory to build a story variable
 * constraint.
 */
using UnityEngine;

public class StoryVariableConstraintData : StoryEventConstraintData
{
    public string _variableName;
    public float _expectedValue;

    public override StoryEventConstraint CreateConstraint()
    {
        return StoryEventConstraintFactory.CreateStoryVariableConstraint(_variableName, _expectedValue);
    }
}
