/// <summary>
/// Builds raid party story actions and hands them the spawn manager held in a static field, which
/// must be set first.
/// </summary>
public class StoryMomentFactory
{
    public static EnemyUnitSpawnManager _unitSpawnManager;

    public StoryMomentFactory()
    {
    }

    public static StoryActionRaidPartyModifier CreateRaidPartyModifier(bool replaceCurrentAffiliation, EnemyAffiliation newAffiliation)
    {
        return new StoryActionRaidPartyModifier(replaceCurrentAffiliation, newAffiliation, _unitSpawnManager);
    }
}
