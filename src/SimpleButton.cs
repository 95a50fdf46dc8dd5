/*
 * Turns Unity's mouse callbacks on this object's collider into C# events that other components
 * subscribe to, one event per callback.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]
public class SimpleButton : MonoBehaviour {

	public delegate void MouseOverDelegate();
    /// <summary>
    /// Each event starts with an empty delegate, so raising it with no subscribers does not throw.
    /// The required BoxCollider is what lets Unity send these mouse callbacks at all.
    /// </summary>
    public event MouseOverDelegate _mouseOverEvent = delegate {};
	
    public delegate void MouseDownDelegate();
    public event MouseDownDelegate _mouseDownEvent = delegate {};
	
    public delegate void MouseDragDelegate();
    public event MouseDragDelegate _mouseDragEvent = delegate {};
	
    public delegate void MouseEnterDelegate();
    public event MouseEnterDelegate _mouseEnterEvent = delegate {};
	
    public delegate void MouseExitDelegate();
    public event MouseExitDelegate _mouseExitEvent = delegate {};
	
    public delegate void MouseUpDelegate();
    public event MouseUpDelegate _mouseUpEvent = delegate {};
	
	void OnMouseOver(){
		_mouseOverEvent();
	}
	
	void OnMouseDown(){
		_mouseDownEvent();
	}
	
	void OnMouseDrag(){
		_mouseDragEvent();
	}
	
	void OnMouseEnter(){
		_mouseEnterEvent();
	}
	
	void OnMouseExit(){
		_mouseExitEvent();
	}
	
	void OnMouseUp(){
		_mouseUpEvent();
	}
}
