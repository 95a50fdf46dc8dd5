using System.Collections.Generic;

/// <summary>
/// A choice of an event: the texts on its button and the rewards it gives, in order.
/// </summary>
[System.Serializable]
public class ActionData
{
	public string _gameDescription;
	public string _storyDescription;
	public RewardData[] _rewards;

	/// <summary>
	/// Makes fresh rewards; each is given the location, when there is one.
	/// </summary>
	public List<IReward> CreateRewards(LocationStatus locationStatus)
	{
		List<IReward> rewards = new List<IReward>();
		foreach (RewardData data in _rewards)
		{
			IReward reward = data.CreateRewardObject();
			if (locationStatus != null)
			{
				reward.SetLocationStatus(locationStatus);
			}
			rewards.Add(reward);
		}
		return rewards;
	}
}
