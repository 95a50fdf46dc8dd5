/*
 * Builds a location-changer action from a location name, a replacement event name and a change
 * chance (1 by default), bound to the shared LocationManager.
 */
using UnityEngine;

public class StoryActionLocationChangerData : StoryActionData
{
    public string _locationName;
    public string _newEventName;
    public float _chanceToChange = 1f;

    public override StoryAction CreateStoryAction()
    {
        return new StoryActionLocationChanger(_locationName, _newEventName, LocationManager.Instance, _chanceToChange);
    }
}
