/// <summary>
/// Reward run with a completion callback, with an affordability check and a settable
/// LocationStatus.
/// </summary>
public interface IReward {
    void Reward(RewardSpace.RewardFinishedCallback callback);
    bool CanAfford();

    void SetLocationStatus(LocationStatus locationStatus);
}
