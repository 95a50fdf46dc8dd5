using UnityEngine;

/// <summary>
/// One choice slot of an event: offered with a chance, as one of its actions picked at random (an
/// action listed twice is twice as likely).
/// </summary>
[System.Serializable]
public class ActionChooser
{
	public float _chance = 1.0f;
	public ActionData[] _actions;

	/// <summary>
	/// Returns null when the choice is not offered this time.
	/// </summary>
	public ActionData PickAction()
	{
		if (Random.value >= _chance)
		{
			return null;
		}
		return _actions[Random.Range(0, _actions.Length)];
	}
}
