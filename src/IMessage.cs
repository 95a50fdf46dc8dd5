/*
 * A message that slides in between two points, can be moved again, and reports its use through a
 * delegate.
 */
using UnityEngine;

public interface IMessage {
	void RegisterToMessageUsedEvent(MessageSpace.MessageUsedDelegate del);
	
	void MoveMessageIn(Vector3 startPosition, Vector3 endPosition);
	void MoveMessage(Vector3 endPosition);
}
