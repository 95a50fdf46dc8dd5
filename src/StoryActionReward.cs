/// <summary>
/// Story action that grants its reward when activated, passing an empty completion callback.
/// </summary>
public class StoryActionReward : StoryAction
{
    private IReward _reward;

    public StoryActionReward(IReward reward)
    {
        this._reward = reward;
    }

    public void Activate()
    {
        this._reward.Reward(this.Callback);
    }

    private void Callback()
    {
    }
}
