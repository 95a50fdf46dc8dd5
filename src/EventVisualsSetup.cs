/*
 * Fills an event panel's title and description from EventData. It creates one button for each
 * action chooser that returns an action, placing them at successive slots in _buttonPositions.
 * Each button is parented to the panel and wired to the panel's EventVisuals for closing. When a
 * button's rewards finish, this is forwarded as EventFinishedEvent.
 */
using UnityEngine;

public class EventVisualsSetup : MonoBehaviour
{
    public delegate void EventFinishedDelegate();
    public event EventFinishedDelegate EventFinishedEvent;
    public TextMesh _descriptionMesh;
    public TextMesh _titleMesh;
    public GameObject _buttonPrefab;
    public Transform[] _buttonPositions;

    private EventData _eventData;

    public void SetupEvent(EventData data, LocationStatus locationStatus = null)
    {
		_descriptionMesh.text = data._description;
		_titleMesh.text = data._eventName;

        // i counts only placed buttons, so a null action leaves no gap. Non-null actions must not
        // outnumber _buttonPositions.
        var i = 0;
        foreach (var actionChooser in data._actionChoosers)
        {
            ActionData action = actionChooser.PickAction();
            if (action != null)
            {
                SetupAction(i, action, locationStatus);
                ++i;
            }
        }
    }

    void SetupAction(int index, ActionData action, LocationStatus locationStatus)
    {
        Transform trans = _buttonPositions[index];
        GameObject newButton = Instantiate(_buttonPrefab, trans.position, trans.rotation) as GameObject;
        newButton.transform.parent = transform;
        var buttonSetup = newButton.GetComponent<EventButtonSetup>();
        buttonSetup.SetupAction(action, locationStatus);
        buttonSetup.RewardsFinishedEvent += ActionFinished;
        EventButton button = newButton.GetComponent<EventButton>();
        EventVisuals eventVisuals = GetComponent<EventVisuals>();
        button._eventVisuals = eventVisuals;
    }

    private void ActionFinished()
    {
        EventFinishedEvent();
    }
}
