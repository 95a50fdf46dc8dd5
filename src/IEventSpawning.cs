/*
 * Spawns an event and signals its end through EventFinishedDelegate rather than returning.
 */
using UnityEngine;

public interface IEventSpawning
{	
	void SpawnEvent(EventSpawningSpace.EventFinishedDelegate callback);
}
