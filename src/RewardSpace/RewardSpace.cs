/*
 * Parameterless callback type that IReward.Reward takes, named for a finished reward.
 */
namespace RewardSpace {

    public delegate void RewardFinishedCallback();
}
