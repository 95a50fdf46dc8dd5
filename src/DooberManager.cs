/*
 * Shows short-lived doober visuals that travel from a start to an end position. New doobers are
 * spaced so that at most one starts every 0.05 seconds. CreateDoober either starts a doober at
 * once or queues it. Update counts down the gap and starts queued doobers first in, first out, and
 * each start resets the gap. Number doobers are text-mesh prefabs labelled "+n" that go through
 * the same queue.
 */
using UnityEngine;

public class DooberManager : MonoBehaviour {

	private const float kBetweenDooberTime = .05f;

	float _betweenDooberTimer = 0.0f;	

	private System.Collections.Generic.List<DooberSetup> _queuedDoobers = new System.Collections.Generic.List<DooberSetup>();

	private static DooberManager _instance = null;
	/// <summary>
	/// Created on first access by instantiating the UI/DooberManager resource; later calls return
	/// that same component.
	/// </summary>
	public static DooberManager Instance	//access from other instances
	{
		get{
			if(_instance == null)
			{
				GameObject managerObject = Instantiate(Resources.Load("UI/DooberManager")) as GameObject;
				_instance = managerObject.GetComponent<DooberManager>();
			}
			return _instance;
		}
	}

	public void CreateDoober(GameObject dooberArtBase, Vector3 startPosition, Vector3 endPosition, System.Action callback = null)
	{
		DooberSetup newDooberSetup = new DooberSetup(dooberArtBase, startPosition, endPosition, callback);
		// Example: three calls in one frame start the first at once, the second about 0.05s later
		// and the third about 0.1s later.
		if (_betweenDooberTimer > 0.0f)
		{
			_queuedDoobers.Add(newDooberSetup);
		}
		else
		{
			ActivateDooberSetup(newDooberSetup);
		}
	}

	private void ActivateDooberSetup(DooberSetup ds)
	{
		// Resetting the gap here means every start, immediate or queued, holds back the next one.
		_betweenDooberTimer = kBetweenDooberTime;
		ds.Activate();
	}

	void Update()
	{
		if (_betweenDooberTimer > 0.0f)
		{
			UpdateDooberTimer();
		}
	}

	void UpdateDooberTimer()
	{
		_betweenDooberTimer -= Time.deltaTime;
		// Once the timer reaches zero with an empty queue it is no longer decremented, so the next
		// CreateDoober starts immediately.
		if (_betweenDooberTimer <= 0.0f && _queuedDoobers.Count > 0)
		{
			ActivateQueuedDoober();
		}
	}

	void ActivateQueuedDoober()
	{
		ActivateDooberSetup(_queuedDoobers[0]);
		_queuedDoobers.RemoveAt(0);
	}

	public void CreateNumberDoober(int number, Vector3 startPosition, Vector3 endPosition, bool multipleDoobers = true)
	{
		// With multipleDoobers, number 3 gives three "+1" doobers; otherwise it gives a single
		// "+3". Zero with multipleDoobers gives none.
		if (multipleDoobers)
		{
			for (int i = 0; i < number; i++)
				CreateValueDoober(startPosition, endPosition, 1);
		}
		else
			CreateValueDoober(startPosition, endPosition, number);
	}

	

	private void CreateValueDoober(Vector3 startPosition, Vector3 endPosition, int number)
	{
		GameObject valueDoober = Instantiate(Resources.Load("UI/NumberDoober"), startPosition, Quaternion.identity) as GameObject;
		TextMesh numberText = valueDoober.GetComponent<TextMesh>();

		numberText.text = "+" + number;

		CreateDoober(valueDoober, startPosition, endPosition);
	}

	//class used for the list queuedDoobers
	private class DooberSetup
	{
		GameObject _dooberPrefab;
		Vector3 _startPosition;
		Vector3 _endPosition;
		System.Action _callback;

		public DooberSetup(GameObject prefab, Vector3 startPosition, Vector3 endPosition, System.Action callback)
		{
			_dooberPrefab = prefab;
			// Hidden until Activate, so queued art stays invisible while it waits its turn.
			_dooberPrefab.SetActive(false);
			_startPosition = startPosition;
			_endPosition = endPosition;
			_callback = callback;
		}

		public void Activate()
		{
			_dooberPrefab.SetActive(true);
			Doober dooberScript = _dooberPrefab.AddComponent<Doober>();
			dooberScript.ActivateDoober(_startPosition, _endPosition);
			// The callback runs when the doober starts moving, not when it arrives.
			if(_callback != null)
				_callback();
		}

	}

}
