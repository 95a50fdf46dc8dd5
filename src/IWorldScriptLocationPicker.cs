/*
 * Reports picked Vector2 locations through one callback, or cancellation through the other.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IWorldScriptLocationPicker {
    void PickLocations(System.Action<List<Vector2>> callback, System.Action cancelledCallback);
}
