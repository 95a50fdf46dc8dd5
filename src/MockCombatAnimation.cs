/*
 * Animation with no visuals: BeginAnimation calls the finished callback synchronously, before it
 * returns, and every other member does nothing.
 */
using System.Collections.Generic;

public class MockCombatAnimation : ICombatAnimation, ITargetedCombatAnimation
{
    public MockCombatAnimation()
    {
    }

    public void PrepareAnimation(List<CombatCharacter> targets) { }
    public void SetOwnerVisuals(ICombatCharacterVisuals visuals) { }
    public void BeginAnimation(CombatAnimationSpace.CombatAnimationFinished callback)
    {
        callback();
    }
    public void SetAudioManager(ISFXAudioManager audioManager)
    {
    }

    public void IncreaseAnimationTime(float time)
    {
    }
}
