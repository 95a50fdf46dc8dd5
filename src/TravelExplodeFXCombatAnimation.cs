/*
 * Launches one projectile per target from the owner and moves each along its own position tween.
 * When a tween ends, the projectile is destroyed and an explosion spawns at that target.
 * PrepareAnimation must run before BeginAnimation, because it builds the parallel projectile,
 * tweener and end-position lists that Update walks by index. BeginAnimation only starts a
 * countdown, and the completion callback fires once when it reaches zero, separately from the
 * projectiles.
 */
using UnityEngine;
using System.Collections.Generic;

using static TweenAlgorithms;
using CombatAnimationSpace;

public class TravelExplodeFXCombatAnimation : MonoBehaviour, ICombatAnimation, ITargetedCombatAnimation
{
	public GameObject _travelFXPrefab;
	public GameObject _explodeFXPrefab;
	
	private CombatAnimationFinished _callback;

    public TweenType _tweenType;
    public float _tweenTime = 0.5f;

	public float _centerOffputDistance = 5;
	public float _timeToCallback = 0.5f;
	private float _callbackTimer;

	private bool _active = false;
	
	private ICombatCharacterVisuals _owner;

	private List<CombatCharacter> _targets;
    private List<GameObject> _projectiles = new List<GameObject>();
	private List<Vector3Tweener> _positionTweener = new List<Vector3Tweener>();
	private List<Vector3> _endPositions = new List<Vector3>();
	
	public string _fireSound;
	public string _hitSound;
	private ISFXAudioManager _audioManager;

	public void SetOwnerVisuals(ICombatCharacterVisuals visuals)
	{
		_owner = visuals;
		
		if (visuals == null)
			return;
		
		// Destroys this whole effect object when the owner dies; a null owner is stored without
		// this hook.
		visuals.DiedEvent += delegate 
		{
			Destroy(gameObject);
		};
	}

	public void SetAudioManager(ISFXAudioManager audioManager)
	{
		_audioManager = audioManager;
	}
	
	public void BeginAnimation(CombatAnimationFinished callback)
	{
		_callback = callback;
		_active = true;
	}

	public void PrepareAnimation(List<CombatCharacter> targets)
	{
		// Cleared on each preparation. The three lists stay the same length because each gets one
		// entry per created projectile.
		_projectiles.Clear();
		_positionTweener.Clear();
		_endPositions.Clear();
		
		_callbackTimer = _timeToCallback;
		_targets = targets;
		
		foreach (CombatCharacter target in targets)
		{
			// Targets without visuals are skipped, so list indices count created projectiles, not
			// positions in targets.
			if (target == null || target.Visuals == null)
				continue;
			
			CreateParticleToTravelToTarget(target);
		}
	}

	private void CreateParticleToTravelToTarget(CombatCharacter character)
	{
		if (character == null || character.Visuals == null)
			return;
		
		_audioManager.Play(_fireSound);
		
		GameObject projectile = Instantiate(_travelFXPrefab) as GameObject;
        Vector3 startPosition = projectile.transform.position + _owner.GetPosition();
        Vector3 endPosition = projectile.transform.position + character.Visuals.GetPosition();
		
		Vector3 direction = (endPosition - startPosition).normalized;
		// Both ends are pulled inward by _centerOffputDistance. With the owner at x 0, the target
		// at x 20 and a distance of 5, the flight runs from x 5 to x 15. If the two are closer
		// than twice that distance, the ends cross, which is why direction is recomputed from the
		// new ends.
		startPosition += direction * _centerOffputDistance;
		endPosition -= direction * _centerOffputDistance;
        direction = (endPosition - startPosition).normalized;

        var eulerRot = Quaternion.FromToRotation(new Vector3(0, 1, 0), direction).eulerAngles;
        // Zeroing the Y Euler angle keeps only the X and Z parts of the rotation that points the
        // projectile's up axis along its flight.
        eulerRot.y = 0;
        projectile.transform.rotation = Quaternion.Euler(eulerRot);

		_projectiles.Add(projectile);

		Vector3Tweener tweener = (Vector3Tweener) Tweener.Tween(startPosition, endPosition, _tweenTime, _tweenType);
		_positionTweener.Add(tweener);
		_endPositions.Add(character.Visuals.GetPosition());
	}
	
	void Update()
	{
		if (_active)
		{
			_callbackTimer -= Time.deltaTime;
			if (_callbackTimer <= 0)
			{
				// The callback may fire while projectiles are still flying; they fly on afterwards.
				_callback();
				_active = false;
			}
		}

		for (int i = 0; i < _positionTweener.Count; i++)
		{
			UpdatePositionTweener(i);
		}
	}

    void UpdatePositionTweener(int index)
    {
        var tweener = _positionTweener[index];
        if (tweener.IsRunning())
        {
            tweener.Update();

            var projectile = _projectiles[index];
			projectile.transform.position = tweener.GetValue(); 

			if (!tweener.IsRunning())
			{
				Destroy(projectile);

				if (_explodeFXPrefab != null)
				{
					Vector3 pos = Vector3.zero;
					if (_targets.Count > index)
					{
						pos = _endPositions[index];
					}
                    // The explosion lands at the prefab's own position plus the target's visual
                    // position saved at preparation, not at the pulled-in end of the flight.
                    GameObject explodeFX = Instantiate(_explodeFXPrefab, _explodeFXPrefab.transform.position + pos, _explodeFXPrefab.transform.rotation) as GameObject;

					_audioManager.Play(_hitSound);
					
				}
			}
        }
    }
	
	/// <summary>
	/// Added time delays only the completion callback, not the projectile tweens.
	/// </summary>
	public void IncreaseAnimationTime(float time)
	{
		_callbackTimer += time;
	}
}
