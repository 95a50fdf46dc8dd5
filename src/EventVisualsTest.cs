/*
 * On Start, builds a placeholder LocationStatus and creates the assigned event with it, passing a
 * do-nothing callback.
 */
using UnityEngine;

public class EventVisualsTest : MonoBehaviour
{
    public EventData _data;

    public void Start()
    {
        LocationStatus test = new LocationStatus(false, Vector2.zero, null, null, string.Empty, CombatEncounterData.EncounterDifficulty.Low);
        _data.CreateEvent(test, Empty);
    }

    private void Empty()
    {
            
    }
}
