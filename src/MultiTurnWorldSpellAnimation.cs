/*
 * Spawns a world-spell effect object on a map cell and can keep it alive for a number of player
 * turns. BeginAnimation instantiates the object and records it. PrepareTurnCountdown must follow,
 * because it attaches the countdown to the most recently spawned instance. Each instance listens
 * to the player's TurnEndEvent and destroys its object when its turns run out; finished instances
 * are removed from the list on the next BeginAnimation.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MultiTurnWorldSpellAnimation : MonoBehaviour, IWorldSpellAnimation {
	private class AnimationInstance {
		private int _turns;
		private GameObject _spawnedObject;
		private PlayerCharacter _pc;

		public AnimationInstance(GameObject spawnedObject)
		{
			_spawnedObject = spawnedObject;
		}

		public void SetupTurnCountdown(PlayerCharacter pc, int duration) {
			_turns = duration;
			// The instance leaves TurnEndEvent once finished.
			_pc = pc;
			pc.TurnEndEvent += TurnEnd;
		}

		private void TurnEnd() {
			_turns--;
			// A duration of 0 or less still waits for one turn end, then destroys the object
			// because the decremented count is at most 0.
			if (_turns <= 0) {
				Destroy(_spawnedObject);
				_pc.TurnEndEvent -= TurnEnd;
			}
		}

		public bool IsFinished() {
			// Also true before SetupTurnCountdown, since _turns starts at 0. An instance with no
			// countdown is therefore dropped from the list at the next BeginAnimation, and its
			// object is left in the scene.
			return _turns <= 0;
		}
	}

	public GameObject _objectToSpawn;
	private List<AnimationInstance> _instances = new List<AnimationInstance>();
	public string _sound = string.Empty;

	public void BeginAnimation(Vector2 graphPosition, Action finishedCallback)
	{
		// Drops finished instances first, including any that never received a countdown.
		_instances.RemoveAll(a => a.IsFinished());

		Vector2 pos = Grid.GetArtGridPosition((int)graphPosition.x, (int)graphPosition.y);
		// The cell's art position is used for x and y, and z is fixed at 50.
		var spawnPos = new Vector3(pos.x, pos.y, 50f);
		var newAnimation = Instantiate(_objectToSpawn, spawnPos, Quaternion.identity) as GameObject;
		_instances.Add(new AnimationInstance(newAnimation));

		if (_sound != string.Empty) {
			SFXAudioManager.Instance.Play(_sound);
		}
	}

	public void PrepareTurnCountdown(PlayerCharacter pc, int duration)
	{
		// Throws if no BeginAnimation has run yet, because the list is empty.
		_instances[_instances.Count - 1].SetupTurnCountdown(pc, duration);
	}
}
