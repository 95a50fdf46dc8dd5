/*
 * Base for inspector components that each build one runtime story action.
 */
using UnityEngine;

public abstract class StoryActionData : MonoBehaviour
{
    public abstract StoryAction CreateStoryAction();
}
