/*
 * A message that slides into its slot and reports when it is used. The owner calls MoveMessageIn
 * once, then MoveMessage whenever the slot changes; each call starts a new eased tween that Update
 * applies while it runs. A click raises MessageUsedEvent with this message and destroys the
 * object.
 */
using UnityEngine;

// This is a basic message.  Used for stuff such as dice messages.
public class Message : MonoBehaviour, IMessage
{
    private Vector3Tweener _positionTweener = new Vector3Tweener();
    private const float kTimeForMoveIn = 1.0f;
    private const float kTimeForMove = 0.5f;
    private event MessageSpace.MessageUsedDelegate MessageUsedEvent;

    public void RegisterToMessageUsedEvent(MessageSpace.MessageUsedDelegate del)
    {
        MessageUsedEvent += del;
    }

    public void MoveMessageIn(Vector3 startPosition, Vector3 endPosition)
    {
        transform.position = startPosition;
        _positionTweener = Tweener.Tween(startPosition, endPosition, kTimeForMoveIn, TweenAlgorithms.TweenType.EaseOutQuart);
    }

    public void MoveMessage(Vector3 endPosition)
    {
        _positionTweener = Tweener.Tween(transform.position, endPosition, kTimeForMove, TweenAlgorithms.TweenType.EaseOutQuart);
    }

    private void Update()
    {
        if (_positionTweener.IsRunning())
        {
            UpdatePosition();
        }
    }

    private void UpdatePosition()
    {
        _positionTweener.Update();
        transform.position = _positionTweener.GetValue();
    }

    protected virtual void Start()
    {
        // Start expects a SimpleButton on the same object.
        GetComponent<SimpleButton>()._mouseDownEvent += Clicked;
    }

    protected virtual void Clicked()
    {
        // MessageManager's handler removes this message and moves the others into place before the
        // object is destroyed.
        MessageUsedEvent(this);
        Destroy(gameObject);
    }
}
