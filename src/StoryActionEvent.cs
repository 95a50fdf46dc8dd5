/*
 * Story action that, when activated, loads the named event prefab from the Events resources folder
 * and starts its event with an empty completion callback.
 */
using UnityEngine;

public class StoryActionEvent : StoryAction
{
    private string _eventName;

    public StoryActionEvent(string eventName)
    {
        _eventName = eventName;
    }

    public void Activate()
    {
        (Resources.Load("Events/" + _eventName) as GameObject).GetComponent<EventData>().CreateEvent(null, Callback);
    }

    private void Callback()
    {
    }
}
