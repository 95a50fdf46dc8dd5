/*
 * Story step with a single Activate call.
 */
using UnityEngine;

public interface StoryAction {
	void Activate();
}
