/*
 * Condition that reports through a bool whether it is met.
 */
using UnityEngine;

public interface StoryEventConstraint {

	bool IsConstraintMet();
}
