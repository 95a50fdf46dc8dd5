/*
 * Story action that registers itself with the location manager to replace a location's event. Once
 * activated, each ReplacesEvent call succeeds with the given chance.
 */
using UnityEngine;

public class StoryActionLocationChanger : StoryAction
{
    private bool _activated;
    private string _newEventName;
    private float _chanceToChange;

    public StoryActionLocationChanger(string locationName, string newEventName, LocationManager locationManager, float chanceToChange)
    {
        this._newEventName = newEventName;
        locationManager.OverwriteLocationEvent(locationName, this);
        this._chanceToChange = chanceToChange;
    }

    public void Activate()
    {
        this._activated = true;
    }

    public bool ReplacesEvent()
    {
        // Example: a chance of 0.25 replaces the event on about a quarter of calls, and a chance
        // of 0 never does.
        return this._activated && (double)Random.value < (double)this._chanceToChange;
    }

    public string GetReplacedEvent()
    {
        return this._newEventName;
    }
}
