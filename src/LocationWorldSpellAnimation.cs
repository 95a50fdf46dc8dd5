/*
 * Spawns a particle effect at a grid tile's art position and plays an optional sound, reporting
 * completion at once rather than waiting for the effect.
 */
using UnityEngine;
using System;

/// <summary>
/// World spell animation for a location.
/// </summary>
public class LocationWorldSpellAnimation : MonoBehaviour, IWorldSpellAnimation
{
	#region Public

	public GameObject _particleFXPrefab;
	public string _sound = string.Empty;

	#endregion

	public void BeginAnimation(Vector2 graphPosition, Action finishedCallback)
	{
		Vector2 particleFXPosition = Grid.GetArtGridPosition((int)graphPosition.x, (int)graphPosition.y);
		Vector3 endPosition = new Vector3(particleFXPosition.x, particleFXPosition.y, -50);
		Instantiate(_particleFXPrefab, endPosition, Quaternion.identity);

		// The callback runs before the sound starts, so the caller continues without delay.
		finishedCallback();

		if(_sound != string.Empty)
		{
			SFXAudioManager.Instance.Play(_sound);
		}
	}
}
