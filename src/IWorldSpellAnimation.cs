/*
 * Animation started at a graph position that calls back when it finishes.
 */
using UnityEngine;
using GameAction;

public interface IWorldSpellAnimation {

    void BeginAnimation(Vector2 graphPosition, System.Action finishedCallback);
}
