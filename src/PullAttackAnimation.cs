/*
 * Unity component that moves the owner's visuals toward the first target and then sends a
 * projectile from that target back toward the owner. When the projectile arrives, it is destroyed,
 * OnHitEvent is raised, a sound plays and the owner moves back to where it started. Only the first
 * target gets a projectile, but the callback timer still adds 0.4 seconds for each further target.
 * The finished callback comes from that timer in Update, not from the tweens. The component
 * destroys itself when the owner's visuals die.
 */
using System.Collections.Generic;
using UnityEngine;

public class PullAttackAnimation : MonoBehaviour, ICombatAnimation, ITargetedCombatAnimation
{
    public delegate void OnHitDelegate();
    public event OnHitDelegate OnHitEvent = () => { };
    const float _extraAttacksTime = 0.4f;

    float _callbackTimer;
    Vector3 _startPosition;
    Vector3Tweener _positionTweener = new Vector3Tweener(), _projectileTweener = new Vector3Tweener();
    ICombatCharacterVisuals _owner;
    ICombatCharacterVisuals _target;
    public GameObject _particleEffect;
    public float _distanceMoved = 50f;
    public float _timeMovingForward = 0.2f;
    public float _timeMovingBackward = 0.5f;
    public float _timeTillCallback = 1.2f;
    public float _tweenTime = 0.5f;
    public TweenAlgorithms.TweenType _tweenType;
    /// <summary>
    /// Distance cut from each end of the projectile's path so it starts and stops away from the
    /// characters' centres.
    /// </summary>
    public float _centerOffputDistance = 5f;

    GameObject _projectile;
    List<CombatCharacter> _targets;
    ISFXAudioManager _audioManager;
    CombatAnimationSpace.CombatAnimationFinished _finishedCallback;

    public PullAttackAnimation()
    {
    }

    public void SetOwnerVisuals(ICombatCharacterVisuals visuals)
    {
        _owner = visuals;
        if (visuals != null)
        {
            visuals.DiedEvent += () => { Destroy(gameObject); };
        }
    }

    public void SetAudioManager(ISFXAudioManager audioManager)
    {
        _audioManager = audioManager;
    }

    public void PrepareAnimation(List<CombatCharacter> targets)
    {
        _target = targets[0].Visuals;
        _targets = targets;
    }

    public void BeginAnimation(CombatAnimationSpace.CombatAnimationFinished callback)
    {
        _finishedCallback = callback;
        MoveAttackerForward();
    }

    private void MoveAttackerForward()
    {
        _startPosition = _owner.GetPosition();
        Vector3 targetDirection = (_target.GetPosition() - _startPosition).normalized;
        targetDirection.x = 0; //assume to the right (or left for enemies is your x value so high?)
        Vector3 targetPosition = _startPosition + (targetDirection * _distanceMoved);
        // For example, with 2 targets the timer is 1.2 + 0.4 × 1 = 1.6 seconds.
        _callbackTimer = _timeTillCallback + (_extraAttacksTime * (_targets.Count - 1));
        _positionTweener = Tweener.Tween(_startPosition, targetPosition, _timeMovingForward, TweenAlgorithms.TweenType.Linear);
    }

    private void Update()
    {
        if (_positionTweener.IsRunning())
        {
            UpdatePositionTweener();
        }

        if (_callbackTimer > 0)
        {
            _callbackTimer -= Time.deltaTime;
            if (_callbackTimer <= 0)
            {
                _finishedCallback();
            }
        }

        // The projectile tween is driven every frame, alongside the owner's movement and the
        // callback timer.
        if (_projectileTweener.IsRunning())
        {
            UpdateProjectileTweener();
        }
    }

    private void UpdatePositionTweener()
    {
        _positionTweener.Update();
        _owner.SetPosition(_positionTweener.GetValue());

        // Only the forward lunge ends away from the start position, so the return tween does not
        // spawn a second projectile.
        if (!_positionTweener.IsRunning() && _owner.GetPosition() != _startPosition)
        {
            BeginAttackParticles();
        }
    }

    private void UpdateProjectileTweener()
    {
        _projectileTweener.Update();
        _projectile.transform.position = _projectileTweener.GetValue();

        if (!_projectileTweener.IsRunning())
        {
            MoveAttackerBackward();
        }
    }

    private void BeginAttackParticles()
    {
        CombatCharacter target = _targets[0];

        GameObject particleGo = Instantiate(_particleEffect) as GameObject;
        // The new instance's initial position serves as an offset added to both ends.
        Vector3 startPosition = particleGo.transform.position + _owner.GetPosition();
        Vector3 endPosition = particleGo.transform.position + target.Visuals.GetPosition();
        Vector3 tweenDirection = (endPosition - startPosition).normalized;
        // With a zero offset, an owner at (0,0,0), a target at (0,20,0) and a distance of 5 give a
        // path from (0,5,0) to (0,15,0).
        startPosition += tweenDirection * _centerOffputDistance;
        endPosition -= tweenDirection * _centerOffputDistance;
        // Computed again after trimming. If the ends are closer than twice the distance, trimming
        // makes them cross and the direction reverses; for example, 6 units apart with a distance
        // of 5 gives start 5 and end 1.
        tweenDirection = (endPosition - startPosition).normalized;
        // Turns the prefab's local up axis along the path, then drops the y rotation.
        Vector3 angle = Quaternion.FromToRotation(new Vector3(0, 1, 0), tweenDirection).eulerAngles;
        angle.y = 0;
        particleGo.transform.rotation = Quaternion.Euler(angle);
        _projectile = particleGo;
        // Tweens from the end near the target to the end near the owner, which gives the pull.
        _projectileTweener = Tweener.Tween(endPosition, startPosition, _tweenTime, _tweenType);

    }

    private void MoveAttackerBackward()
    {
        Destroy(_projectile);
        OnHitEvent();
        _audioManager.Play("Attack");
        _positionTweener = Tweener.Tween(_owner.GetPosition(), _startPosition, _timeMovingBackward, TweenAlgorithms.TweenType.Linear);
    }

    public void IncreaseAnimationTime(float time)
    {
        _callbackTimer += time;
    }
}
