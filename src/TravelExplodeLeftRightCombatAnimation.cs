/*
 * Fires a single projectile from the owner toward the average position of all targets. On arrival
 * it destroys the projectile and spawns two explosion copies, one on each side along X.
 * PrepareAnimation computes the average and creates the projectile and its tweener. BeginAnimation
 * starts a countdown whose expiry fires the completion callback once, while Update keeps moving
 * the projectile separately from it.
 */
using UnityEngine;
using System.Collections.Generic;

using static TweenAlgorithms;
using CombatAnimationSpace;

public class TravelExplodeLeftRightCombatAnimation : MonoBehaviour, ICombatAnimation, ITargetedCombatAnimation
{
	public GameObject _travelFXPrefab;
	public GameObject _explodeFXPrefab;
	
	private CombatAnimationFinished _callback;

    public TweenType _tweenType;
    public float _tweenTime = 0.5f;

	public float _centerOffputDistance = 5;
	public float _timeToCallback = 0.5f;
	// how far apart in each direction to explode each FX
	public int _explosionXOffset = 10;
	private float _callbackTimer;

	private bool _active = false;
	
	private ICombatCharacterVisuals _owner;

    private GameObject _projectile;
	/// <summary>
	/// Overwritten by the tween made in CreateParticleToTravelToTarget. Only one projectile is
	/// tracked, so a second PrepareAnimation replaces both the tweener and the projectile
	/// reference.
	/// </summary>
	private Vector3Tweener _positionTweener = new Vector3Tweener();
	private Vector3 _endPosition;
	
	public string _fireSound;
	public string _hitSound;
	private ISFXAudioManager _audioManager;

	public void SetOwnerVisuals(ICombatCharacterVisuals visuals)
	{
		_owner = visuals;
		
		if (visuals == null)
			return;
		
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
		_callbackTimer = _timeToCallback;
		Vector3 newEndPosition = Vector3.zero;

		// Sums the target positions and then divides by the count, so targets at x 0 and x 10 give
		// an end x of 5. Every target must have Visuals, because there is no null check.
		foreach (var character in targets)
		{
			newEndPosition += character.Visuals.GetPosition();
		}
		newEndPosition = new Vector3(newEndPosition.x / targets.Count, newEndPosition.y / targets.Count, newEndPosition.z / targets.Count);

		CreateParticleToTravelToTarget(newEndPosition);
	}

	private void CreateParticleToTravelToTarget(Vector3 endPosition)
	{
		_audioManager.Play(_fireSound);

		Vector3 startPosition = _travelFXPrefab.transform.position + _owner.GetPosition();
		GameObject projectile = Instantiate(_travelFXPrefab, startPosition, Quaternion.identity) as GameObject;
        // The prefab's own position acts as an offset added to the target average.
        Vector3 travelEndPosition = _travelFXPrefab.transform.position + endPosition;

		Vector3 direction = (travelEndPosition - startPosition).normalized;
		// Both ends move inward by _centerOffputDistance. Direction is then recomputed, because
		// the ends cross when the owner and the end point are closer than twice that distance.
		startPosition += direction * _centerOffputDistance;
		travelEndPosition -= direction * _centerOffputDistance;
		direction = (travelEndPosition - startPosition).normalized;

		projectile.transform.rotation = Quaternion.FromToRotation(new Vector3(0, 1, 0), direction);

		_projectile = projectile;

		Vector3Tweener tweenProgram = (Vector3Tweener)Tweener.Tween(startPosition, travelEndPosition, _tweenTime, _tweenType);
		_positionTweener = tweenProgram;
		// _endPosition keeps the bare average, without the prefab offset or the inward pull, and
		// both explosions are placed around it.
		_endPosition = endPosition;
	}
	
	void Update()
	{
		if (_active)
		{
			_callbackTimer -= Time.deltaTime;
			if (_callbackTimer <= 0)
			{
				_callback();
				_active = false;
			}
		}

		// The projectile flies on after the callback when the tween is longer than _timeToCallback.
		UpdatePositionTweener();
	}
	
	void UpdatePositionTweener()
	{
        var tweener = _positionTweener;

        if (tweener.IsRunning())
        {
            tweener.Update();

            _projectile.transform.position = tweener.GetValue();

            if (!tweener.IsRunning())
            {
                Destroy(_projectile);
                CreateExplodeParticles();
            }
        }
    }

    private void CreateExplodeParticles()
    {
        _audioManager.Play(_hitSound);

        // Create left particles
        Vector3 position = _explodeFXPrefab.transform.position + _endPosition 
            + new Vector3(_explosionXOffset, 0, 0);
        // The copy at plus the offset is turned 90 degrees about Z and the copy at minus the
        // offset -90. With an offset of 10 around an end x of 5, they appear at x 15 and x -5,
        // each shifted by the prefab's own position.
        GameObject projectile = Instantiate(_explodeFXPrefab, position, Quaternion.Euler(new Vector3(0, 0, 90))) as GameObject;

        // Create right particles
        position = _explodeFXPrefab.transform.position + _endPosition 
            + new Vector3(-_explosionXOffset, 0, 0);
        projectile = Instantiate(_explodeFXPrefab, position, Quaternion.Euler(new Vector3(0, 0, -90))) as GameObject;
    }
	
	public void IncreaseAnimationTime(float time)
	{
		_callbackTimer += time;
	}
}
