/*
 * Base for inspector components that each build one story event constraint.
 */
using UnityEngine;

public abstract class StoryEventConstraintData : MonoBehaviour
{
    public abstract StoryEventConstraint CreateConstraint();
}
