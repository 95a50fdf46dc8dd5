using UnityEngine;

/// <summary>
/// An event prefab's content: its title, its text and the choices it may offer. CreateEvent is
/// called on the prefab itself and shows the event pop-up (UI/EventVisuals).
/// </summary>
public class EventData : MonoBehaviour
{
	public string _eventName;
	public string _description;
	public ActionChooser[] _actionChoosers;

	/// <summary>
	/// The callback runs once the rewards of the picked choice are all given; locationStatus may be
	/// null for events that belong to no location.
	/// </summary>
	public void CreateEvent(LocationStatus locationStatus, EventSpawningSpace.EventFinishedDelegate callback)
	{
		WorldEventsManager.CallEventBeganEvent();
		GameObject eventVisuals = Instantiate(Resources.Load("UI/EventVisuals")) as GameObject;
		EventVisualsSetup setup = eventVisuals.GetComponent<EventVisualsSetup>();
		setup.EventFinishedEvent += () =>
		{
			WorldEventsManager.CallEventFinishedEvent();
			callback();
		};
		setup.SetupEvent(this, locationStatus);
	}
}
