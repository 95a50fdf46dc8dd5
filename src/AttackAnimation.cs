/*
 * Unity component that moves the owner's visuals toward the first target and then spawns a
 * particle effect and plays a sound on each target, 0.4 seconds apart. After the last target it
 * raises OnHitEvent and moves the owner back. The finished callback does not depend on that
 * movement. A timer set when the lunge starts counts down in Update and calls the callback once it
 * crosses zero. The component destroys its own GameObject when the owner's visuals die.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttackAnimation : MonoBehaviour, ICombatAnimation, ITargetedCombatAnimation
{
    public delegate void OnHitDelegate();
    public event OnHitDelegate OnHitEvent = () => { };
    public event System.Action OnParticlesShown = () => { };
    /// <summary>
    /// Gap between hits on successive targets, and the extra callback time added for each target
    /// after the first.
    /// </summary>
    const float _extraAttacksTime = 0.4f;

    /// <summary>
    /// A value above zero means the finished callback is still pending; IncreaseAnimationTime
    /// extends it.
    /// </summary>
    float _callbackTimer;
    Vector3 _startPosition;
    Vector3Tweener _positionTweener = new Vector3Tweener();
    ICombatCharacterVisuals _owner;
    ICombatCharacterVisuals _target;
    public GameObject _particleEffect;
    public float _distanceMoved = 50f;
    public float _timeMovingForward = 0.2f;
    public float _timeMovingBackward = 0.5f;
    public float _timeTillCallback = 1.2f;

    List<CombatCharacter> _targets;
    ISFXAudioManager _audioManager;
    CombatAnimationSpace.CombatAnimationFinished _finishedCallback;

    public AttackAnimation()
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
        // Needs at least one target; only the first one sets the lunge direction.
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
        // Without target visuals nothing moves and no timer starts.
        if (_target == null) { return; }
        _startPosition = _owner.GetPosition();
        Vector3 targetDirection = (_target.GetPosition() - _startPosition).normalized;
        // Removing x without normalising again shortens the lunge. For example, a direction of
        // (0.6, 0.8, 0) becomes (0, 0.8, 0), so a 50-unit lunge covers 40 units.
        targetDirection.x = 0; //assume to the right (or left for enemies is your x value so high?)
        Vector3 targetPosition = _startPosition + (targetDirection * _distanceMoved);
        // For example, with 3 targets the timer is 1.2 + 0.4 × 2 = 2.0 seconds.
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
    }

    private void UpdatePositionTweener()
    {
        _positionTweener.Update();
        _owner.SetPosition(_positionTweener.GetValue());

        // Both the forward tween and the return tween pass through here. Only the forward one ends
        // away from the start position, so particles start once, at the end of the lunge.
        if (!_positionTweener.IsRunning() && _owner.GetPosition() != _startPosition)
        {
            BeginAttackParticles();
        }
    }

    private void BeginAttackParticles()
    {
        StartCoroutine("ShowParticles");
    }
   
    System.Collections.IEnumerator ShowParticles()
    {
        for (int i = 0; i < _targets.Count; ++i)
        {
            GameObject particleGo = Instantiate(_particleEffect) as GameObject;
            // The prefab's own position acts as an offset from the target's position.
            particleGo.transform.position += _targets[i].Visuals.GetPosition();
            particleGo.transform.parent = transform;
            _audioManager.Play("Attack");
            OnParticlesShown();

            // There is no wait after the last target, so the return starts at once.
            if (i != _targets.Count - 1)
            {
                yield return new WaitForSeconds(_extraAttacksTime);
            }
        }
        MoveAttackerBackward();
    }

    private void MoveAttackerBackward()
    {
        // Raised once after all targets have been hit, not once for each target.
        OnHitEvent();
        _positionTweener = Tweener.Tween(_owner.GetPosition(), _startPosition, _timeMovingBackward, TweenAlgorithms.TweenType.Linear);
    }

    public void IncreaseAnimationTime(float time)
    {
        _callbackTimer += time;
    }
}
