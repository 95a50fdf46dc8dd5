/*
 * A story action guarded by constraints, all of which must hold before the story event system
 * activates it.
 */
using System.Collections.Generic;

public class StoryMoment
{
    private StoryAction _action;
    private List<StoryEventConstraint> _constraints = new List<StoryEventConstraint>();

    public StoryMoment(StoryAction action)
    {
        this._action = action;
    }

    public bool AreConstraintsMet()
    {
        // Stops at the first unmet constraint; with no constraints, the moment always qualifies.
        foreach (StoryEventConstraint storyEventConstraint in this._constraints)
        {
            if (!storyEventConstraint.IsConstraintMet())
                return false;
        }
        return true;
    }

    public void Activate()
    {
        this._action.Activate();
    }

    public void AddConstraint(StoryEventConstraint constraint)
    {
        this._constraints.Add(constraint);
    }
}
