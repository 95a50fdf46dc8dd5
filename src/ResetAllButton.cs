/*
 * Clears saved locks through SaveSystem when its Activate signal fires.
 */
using UnityEngine;

public class ResetAllButton : MonoBehaviour {

	[Signal]
	public void Activate()
	{
		SaveSystem.ResetAllLocks();
	}
}
