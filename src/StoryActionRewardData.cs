/*
 * Builds a reward action from the reward object that the referenced reward data creates on each
 * call.
 */
using UnityEngine;

public class StoryActionRewardData : StoryActionData
{
    public RewardData _rewardData;
    
    public override StoryAction CreateStoryAction()
    {
        return new StoryActionReward(_rewardData.CreateRewardObject());
    }
}
