/*
 * Map character display: instant teleport, animated move with a completion Action, a moving flag,
 * and show or hide.
 */
using System;
using UnityEngine;

public interface IMapCharacterVisuals
{
	void Teleport(Vector2 newPosition);
	void Move(Vector2 newPosition, Action moveFinishedDelegate);

	bool IsMoving {get;}
	
	void Show();
	void Hide();
}
