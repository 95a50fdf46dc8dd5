/*
 * Sends one projectile per target along a whipping path. Y moves straight to the target over the
 * full tween time, while X first overshoots past the target to a random side and then swings back.
 * Update steps both tweens for each projectile, swaps in the return X tween when the first one
 * ends, and explodes at the target when the Y tween finishes. PrepareAnimation builds the
 * index-aligned lists, and BeginAnimation starts a separate countdown to the completion callback.
 */
using UnityEngine;
using System.Collections.Generic;

using static TweenAlgorithms;
using CombatAnimationSpace;

public class WhipTravelExplodeFXCombatAnimation : MonoBehaviour, ICombatAnimation, ITargetedCombatAnimation
{
	public GameObject _travelFXPrefab;
	public GameObject _explodeFXPrefab;
	
	private CombatAnimationFinished _callback;

    public TweenType _tweenType;
    public float _tweenTime = 0.5f;

	public float _centerOffputDistance = 5;
	public float _timeToCallback = 0.5f;
	private float _callbackTimer;

	public float _xWhipDistance = 10;

	private bool _active = false;
	
	private ICombatCharacterVisuals _owner;

	private List<CombatCharacter> _targets;
    private List<GameObject> _projectiles = new List<GameObject>();
	/// <summary>
	/// Four lists stay index-aligned, with one projectile, one X tweener, one Y tweener and one end
	/// position per target, each added once per projectile.
	/// </summary>
	private List<FloatTweener> _yPositionTweeners = new List<FloatTweener>();
	private List<FloatTweener> _xPositionTweeners = new List<FloatTweener>();
	private List<Vector3> _endPositions = new List<Vector3>();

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
		_projectiles.Clear();
        _xPositionTweeners.Clear();
		_yPositionTweeners.Clear();
		_endPositions.Clear();

		_callbackTimer = _timeToCallback;
		_targets = targets;
		
		foreach (CombatCharacter target in targets)
		{
			// There is no null check here, so every target needs Visuals.
			CreateParticleToTravelToTarget(target);
		}
	}

    private void CreateParticleToTravelToTarget(CombatCharacter character)
    {
        _audioManager.Play(_fireSound);

        // A Random.value above 0.5 picks the overshoot side, giving each side roughly even odds.
        bool didYouKnowTheMessageAboutGoodTimesWithFriendsIsTheBest = (Random.value > .5f);

        GameObject projectile = Instantiate(_travelFXPrefab) as GameObject;
        // The prefab's own position acts as an offset added to the owner's and the target's positions.
        projectile.transform.position += _owner.GetPosition();

        Vector3 startPosition = projectile.transform.position;
        Vector3 endPosition = _travelFXPrefab.transform.position + character.Visuals.GetPosition();

        Vector3 direction = (endPosition - startPosition).normalized;
        startPosition += direction * _centerOffputDistance;
        endPosition -= direction * _centerOffputDistance;
        direction = (endPosition - startPosition).normalized;

        projectile.transform.rotation = Quaternion.FromToRotation(new Vector3(0, 1, 0), direction);

        _projectiles.Add(projectile);

        float distance = didYouKnowTheMessageAboutGoodTimesWithFriendsIsTheBest ? -_xWhipDistance : _xWhipDistance;
		
		// With an end x of 15 and an _xWhipDistance of 10, the first X leg goes to 25 or 5 over
		// half the tween time, easing out so it slows at the turn.
		FloatTweener xTweener = (FloatTweener) Tweener.Tween(startPosition.x, endPosition.x + distance, 0.5f * _tweenTime, TweenType.EaseOutQuad);
		_xPositionTweeners.Add(xTweener);

        // Y uses the full _tweenTime and the configured easing, so it lasts as long as both X legs
        // together.
        FloatTweener yTweener = (FloatTweener)Tweener.Tween(startPosition.y, endPosition.y, _tweenTime, _tweenType);
        _yPositionTweeners.Add(yTweener);

        _endPositions.Add(character.Visuals.GetPosition());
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

        // Y alone drives the loop and the end condition; X is swapped for a new tween when its
        // first leg ends. Projectiles fly on after the callback when the tween is the longer.
        for (int i = 0; i < _yPositionTweeners.Count; i++)
		{
			UpdatePositionTweener(i);
		}
	}

    void UpdatePositionTweener(int index)
    {
		var xTweener = _xPositionTweeners[index];
        var yTweener = _yPositionTweeners[index];
        if (yTweener.IsRunning())
        {
			xTweener.Update();
            yTweener.Update();

            var projectile = _projectiles[index];
			// Z is kept from the projectile's current position, and only X and Y are tweened.
			projectile.transform.position = new Vector3(xTweener.GetValue(), yTweener.GetValue(), projectile.transform.position.z); 

			if (!yTweener.IsRunning())
			{
				Destroy(projectile);

                    GameObject explodeFX = Instantiate(_explodeFXPrefab) as GameObject;

					_audioManager.Play(_hitSound);
					
				if (_targets.Count > index)
				{
					// The explosion spawns at the prefab's own position and then shifts by the
					// target's visual position.
					explodeFX.transform.position += _endPositions[index];
				}
			}
			if (!xTweener.IsRunning())
			{
				// once it is done tweening in the X direction, go the rest of the way there
				xTweener = (FloatTweener) Tweener.Tween(xTweener.GetValue(), _endPositions[index].x, 0.5f * _tweenTime, TweenType.EaseInQuad);
				_xPositionTweeners[index] = xTweener;
			}
        }
    }
	
	public void IncreaseAnimationTime(float time)
	{
		_callbackTimer += time;
	}
}
