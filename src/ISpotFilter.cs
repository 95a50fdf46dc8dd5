/*
 * Gives candidate Vector2 locations for a given PlayerCharacter.
 */
using UnityEngine;
using System.Collections.Generic;

public interface ISpotFilter {

	List<Vector2> FindAppropriateLocations(PlayerCharacter pc);
}
