/*
 * Stacks messages upward from a destination point, _yOffset apart, sliding each new one in from
 * the start point. When a message is used, it is removed and all remaining messages slide to their
 * new slots, so the stack has no gaps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MessageManager : MonoBehaviour
{
    private List<IMessage> _messages = new List<IMessage>();
    public Transform _messageDestinationPoint;
    public Transform _messageStartPoint;
    public float    _yOffset = 25;

    private void Awake()
    {
        FactoryRegistrationManager.RegisterMessageManager(this);
    }

    public void AddMessage(IMessage newMessage)
    {
        newMessage.RegisterToMessageUsedEvent(MessageUsed);
        Vector3 finalPosition = GetFinalPosition(_messages.Count);
        newMessage.MoveMessageIn(_messageStartPoint.position, finalPosition);
        _messages.Add(newMessage);
    }

    private Vector3 GetFinalPosition(int messageIndex)
    {
        // For example, index 2 with the default offset of 25 sits 50 units above the destination.
        return _messageDestinationPoint.position + new Vector3(0, _yOffset * messageIndex, 0);
    }

    private void MessageUsed(IMessage message)
    {
        _messages.Remove(message);
        for (int i = 0; i < _messages.Count; ++i)
        {
            _messages[i].MoveMessage(GetFinalPosition(i));
        }
    }
}
