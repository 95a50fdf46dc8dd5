/*
 * Grid cell contract: a settable graph position, an Occupant property, entering and leaving, an
 * attachable event spawner, and a hook for a character beginning its turn there.
 */
using UnityEngine;

public interface IGridBox
{
	Vector2 GraphPosition {get; set;}
	MapCharacter Occupant {get;}
	void Leave();
	void AttemptToEnter(MapCharacter character, bool canEndTurn);

	void AddEventToSpawn(IEventSpawning eventSpawner, string eventName, string eventDescription);
	bool HasEventSpawner();

	void BeginTurnHere(MapCharacter character);
}
