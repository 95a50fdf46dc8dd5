/*
 * Unity component that, when prepared, spawns one particle effect at every target and plays the
 * configured sound for each. Once begun, it counts _timeToCallback seconds down in Update and then
 * calls the finished callback once. It does not move the owner, and it destroys itself when the
 * owner's visuals die.
 */
using System.Collections.Generic;
using UnityEngine;

public class TargetParticleFXCombatAnimation : MonoBehaviour, ICombatAnimation, ITargetedCombatAnimation
{
    public GameObject _particleFXPrefab;
    public float _timeToCallback = 0.5f;
    public string _soundName = string.Empty;
    CombatAnimationSpace.CombatAnimationFinished _callback;
    float _callbackTimer;
    bool _active;
    ISFXAudioManager _audioManager;

    public TargetParticleFXCombatAnimation()
    {
    }

    public void SetOwnerVisuals(ICombatCharacterVisuals visuals)
    {
        if(visuals != null)
        {
            visuals.DiedEvent += () => { Destroy(gameObject); };
        }
    }

    public void SetAudioManager(ISFXAudioManager audioManager)
    {
        _audioManager = audioManager;
    }

    public void BeginAnimation(CombatAnimationSpace.CombatAnimationFinished callback)
    {
        _callback = callback;
        _active = true;
        // Resetting here means any IncreaseAnimationTime made before BeginAnimation is
        // overwritten.
        _callbackTimer = _timeToCallback;
    }

    public void PrepareAnimation(List<CombatCharacter> targets)
    {
        foreach(CombatCharacter target in targets)
        {
            CreateParticleOnTarget(target);
        }
    }

    private void CreateParticleOnTarget(CombatCharacter character)
    {
        // Position is the prefab's own position added to the target's. The spawned object is not
        // kept by this component.
        GameObject particleFX = Instantiate(_particleFXPrefab, _particleFXPrefab.transform.position + character.Visuals.GetPosition(), _particleFXPrefab.transform.rotation) as GameObject;
        _audioManager.Play(_soundName);
    }

    private void Update()
    {
        if (_active)
        {
            _callbackTimer -= Time.deltaTime;
            if (_callbackTimer <= 0)
            {
                _callback();
                // Clearing the flag stops the countdown, so the callback runs only once per
                // BeginAnimation.
                _active = false;
            }
        }
    }

    public void IncreaseAnimationTime(float time)
    {
        _callbackTimer += time;
    }
}
