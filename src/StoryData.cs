/*
 * Inspector-set story with a positive or negative type and an ordered list of moments; AddStory
 * logs its name and hands it to the story factory.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryData : MonoBehaviour
{
	public enum StoryType
	{
		Positive,
		Negative
	}

	public StoryType _storyType;
    public bool _allowStory = true;
	public List<StoryMomentData> _storyEvents = new List<StoryMomentData>();

    public void AddStory()
    {
        Debug.Log("Beginning story " + gameObject.name);
        StoryFactory.AddStory(this);
    }
}
