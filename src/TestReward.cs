/*
 * A stub IReward that always counts as affordable, logs a message and finishes at once by invoking
 * the callback; it ignores location status.
 */
using UnityEngine;

public class TestReward : IReward
{
    public TestReward()
    {
    }

    public void Reward( RewardSpace.RewardFinishedCallback callback )
    {
        Debug.Log( "Button test hit." );
        callback();
    }

    public bool CanAfford()
    {
        return true;
    }

    public void SetLocationStatus( LocationStatus locationStatus )
    {
    }
}
