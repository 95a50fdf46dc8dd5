/*
 * Top-level game contract: start, turn begin, per-frame Update, player access and position, and UI
 * display.
 */
using UnityEngine;

public interface IGameModule
{
	void BeginGame();
	void TurnBegan();
	
	Vector2 GetPlayerPosition();
	
	void Update();
	
	PlayerCharacter GetPlayer();

	void ShowUI();
}
