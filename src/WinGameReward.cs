/*
 * A reward that is always affordable and shows the win screen; it never invokes the callback it
 * receives.
 */
using UnityEngine;

public class WinGameReward : IReward {
	public WinGameReward ()
	{
	}

	public void Reward (RewardSpace.RewardFinishedCallback callback)
	{
		EndGameScreenFactory.CreateWinEndGameScreen ();
	}

	public bool CanAfford() {
		return true;
	}

	public void SetLocationStatus(LocationStatus locationStatus)
	{

	}
}
