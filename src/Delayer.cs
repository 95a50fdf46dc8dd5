using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs actions once after a delay in game time. A hidden object, made on first use and kept across
/// scene loads, counts the delays down each frame.
/// </summary>
public class Delayer : MonoBehaviour {
	
	private class DelayedAction {
		public Action _action;
		public float _timeLeft;
	}
	
	private static Delayer _instance;
	private List<DelayedAction> _pending = new List<DelayedAction>();
	
	public static void DelayAction(Action action, float seconds) {
		if(_instance == null) {
			GameObject delayerGO = new GameObject("Delayer");
			DontDestroyOnLoad(delayerGO);
			_instance = delayerGO.AddComponent<Delayer>();
		}
		_instance._pending.Add(new DelayedAction { _action = action, _timeLeft = seconds });
	}
	
	void Update() {
		// Walks a copy, because an action may schedule another delay; that one starts counting on the
		// next frame.
		foreach(DelayedAction delayed in _pending.ToArray()) {
			delayed._timeLeft -= Time.deltaTime;
			if(delayed._timeLeft <= 0) {
				_pending.Remove(delayed);
				delayed._action();
			}
		}
	}
}
