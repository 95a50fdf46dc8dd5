/// <summary>
/// Turns each moment in a story's data into a story moment and queues it on the story event system,
/// which must be assigned to _ses first.
/// </summary>
public class StoryFactory
{
    public static StoryEventSystem _ses;

    public StoryFactory()
    {
    }

    public static void AddStory(StoryData sd)
    {
        foreach (StoryMomentData se in sd._storyEvents)
            StoryFactory.AddStoryEventData(se);
    }

    private static void AddStoryEventData(StoryMomentData se)
    {
        StoryFactory._ses.AddStoryEvent(se.CreateStoryEvent());
    }
}
