/// <summary>
/// Serialized settings for a raid party story action; CreateStoryAction builds the action through
/// StoryMomentFactory, which supplies the spawn manager.
/// </summary>
public class StoryActionRaidPartyModifierData : StoryActionData
{
    public bool _replaceCurrentAffiliations;
    public EnemyAffiliation _newAffiliation;

    public StoryActionRaidPartyModifierData()
    {
    }

    public override StoryAction CreateStoryAction()
    {
        return (StoryAction)StoryMomentFactory.CreateRaidPartyModifier(this._replaceCurrentAffiliations, this._newAffiliation);
    }
}
