/*
 * Builds a runtime story moment: the action comes from the action component, then each constraint
 * component adds one newly created constraint, in list order, and an empty list gives a moment
 * with no constraints.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryMomentData : MonoBehaviour
{
	public StoryActionData _actionData;
    public List<StoryEventConstraintData> _constraintData;
	
	public StoryMoment CreateStoryEvent()
	{
        StoryAction action = _actionData.CreateStoryAction();
		StoryMoment em = new StoryMoment(action);
        foreach(StoryEventConstraintData d in _constraintData)
        {
            em.AddConstraint(d.CreateConstraint());
        }

		return em;
	}
}
