/*
 * Combat animation prepared with a target list, given an audio manager, and extendable by a time
 * amount.
 */
using System.Collections.Generic;

public interface ITargetedCombatAnimation : ICombatAnimation {

    void PrepareAnimation(List<CombatCharacter> targets);
    void SetAudioManager(ISFXAudioManager audioManager);
    void IncreaseAnimationTime(float time);
}
