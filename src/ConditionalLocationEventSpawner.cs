using UnityEngine;

/// <summary>
/// Spawns the location's event only while the location is open. A story action can substitute a
/// different event.
/// </summary>
public class ConditionalLocationEventSpawner : IEventSpawning {
    private string _defaultLocationName;
    private StoryActionLocationChanger _action;
    private LocationStatus _locationStatus;
    private EventSpawningSpace.EventFinishedDelegate _callback;

    public ConditionalLocationEventSpawner(string defaultLocationName, StoryActionLocationChanger action, LocationStatus locationStatus = null)
    {
        _defaultLocationName = defaultLocationName;
        _action = action;
        _locationStatus = locationStatus;
    }

    public void SpawnEvent(EventSpawningSpace.EventFinishedDelegate callback)
    {
        _callback = callback;
        // When the location is closed no event is created and the callback is never called; with
        // no location the event always spawns.
        if (_locationStatus == null || _locationStatus.IsLocationOpen()) {
            GetEventData().CreateEvent(_locationStatus, EventFinished);
        }
    }

    EventData GetEventData()
    {
        //Look up the event data 
        string locationName = _defaultLocationName;
        // The action may swap in another event name. The prefab loads from Resources/Events and
        // must carry an EventData component.
        if (_action.ReplacesEvent())
        {
            locationName = _action.GetReplacedEvent();
        }
        GameObject go = Resources.Load("Events/" + locationName) as GameObject;
        EventData data = go.GetComponent<EventData>();
        return data;
    }

    /// <summary>
    /// Relays completion to the callback stored in SpawnEvent.
    /// </summary>
    private void EventFinished() {
        _callback();
    }
}
