/*
 * Sets up the story system for one map character. It registers a fresh variable store and story
 * event system, then loads every story asset under the Stories resources folder and splits them
 * into positive and negative stories. Finally it adds one randomly chosen allowed story from each
 * group. Either group may add none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StorySystemFactory
{
    public StorySystemFactory()
    {
    }

    public static void CreateStorySystem(MapCharacter mapCharacter)
    {
        StorySystemFactory.CreateStorySingletons(mapCharacter);
        List<StoryData> positives = new List<StoryData>();
        List<StoryData> negatives = new List<StoryData>();
        StorySystemFactory.FillPositiveAndNegativeList(positives, negatives);
        StorySystemFactory.CreateStories(positives, negatives);
    }

    private static void CreateStorySingletons(MapCharacter mapCharacter)
    {
        FactoryRegistrationManager.RegisterStoryEventVariables(new StoryEventVariables());
        FactoryRegistrationManager.RegisterStoryEventSystem(new StoryEventSystem(mapCharacter));
    }

    private static void FillPositiveAndNegativeList(List<StoryData> positives, List<StoryData> negatives)
    {
        Array array = Resources.LoadAll("Stories");
        foreach (UnityEngine.Object o in array)
            StorySystemFactory.SortObjectIntoPositiveOrNegativeList(o, positives, negatives);
    }

    private static void SortObjectIntoPositiveOrNegativeList(UnityEngine.Object o, List<StoryData> positives, List<StoryData> negatives)
    {
        // Every asset in Stories must be a GameObject with a StoryData component for this cast and
        // lookup to succeed.
        StoryData component = (o as GameObject).GetComponent<StoryData>();
        // Any story type other than Positive counts as negative.
        if (component._storyType == StoryData.StoryType.Positive)
            positives.Add(component);
        else
            negatives.Add(component);
    }

    private static void CreateStories(List<StoryData> positives, List<StoryData> negatives)
    {
        StorySystemFactory.CreateOneStory(positives);
        StorySystemFactory.CreateOneStory(negatives);
    }

    private static void CreateOneStory(List<StoryData> possibilities)
    {
        // Stories with _allowStory false are removed from the passed list itself.
        possibilities.RemoveAll((Predicate<StoryData>)(story => !story._allowStory));
        if (possibilities.Count == 0)
            return;
        // Random.Range with ints excludes the upper bound, so with three stories the index is 0, 1
        // or 2, each equally likely.
        possibilities[UnityEngine.Random.Range(0, possibilities.Count)].AddStory();
    }
}
