/*
 * Builds a story event action carrying the inspector-set event name.
 */
using UnityEngine;

public class StoryActionEventData : StoryActionData
{
    public string _eventName;

    public override StoryAction CreateStoryAction()
    {
        return new StoryActionEvent(_eventName);
    }
}
