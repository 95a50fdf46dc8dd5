/// <summary>
/// Event spawner for a location that spawns the location's event when the location is open.
/// </summary>
public class LocationEventSpawner : IEventSpawning
{
	#region Private

	private EventData _enteredEventData;
	private LocationStatus _locationStatus;
	private EventSpawningSpace.EventFinishedDelegate _callback;

	#endregion

	#region Constructors
	
	public LocationEventSpawner(EventData enteredEventData, LocationStatus locationStatus = null)
	{
		_enteredEventData = enteredEventData;
		// Defaults to null: with no location the event always spawns.
		_locationStatus = locationStatus;
	}

	#endregion

	#region Functions

	public void SpawnEvent(EventSpawningSpace.EventFinishedDelegate callback)
	{
		_callback = callback;

		// When the location is closed, no event is made and the callback is never called.
		if (_locationStatus == null || _locationStatus.IsLocationOpen())
		{
			_enteredEventData.CreateEvent(_locationStatus, EventFinished);
		}
	}

	private void EventFinished()
	{
		_callback();
	}

	#endregion
}
