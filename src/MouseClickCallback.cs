/*
 * Forwards a mouse-down on this object's collider to the registered callbacks, passing the clicked
 * object.
 */
using UnityEngine;

public class MouseClickCallback : MonoBehaviour
{
    public delegate void MouseClickedOnMeCallback(GameObject objectClickedOn);
    /// <summary>
    /// The event starts with an empty handler, so it can be raised when no callbacks are
    /// registered.
    /// </summary>
    private event MouseClickedOnMeCallback _mouseClickedEvent = (GameObject a) => { return; };

    public void RegisterToMouseClickedEvent(MouseClickedOnMeCallback callback)
    {
        _mouseClickedEvent += callback;
    }

    public void UnregisterToMouseClickedEvent(MouseClickedOnMeCallback callback)
    {
        _mouseClickedEvent -= callback;
    }

    private void OnMouseDown()
    {
        _mouseClickedEvent(gameObject);
    }

}
