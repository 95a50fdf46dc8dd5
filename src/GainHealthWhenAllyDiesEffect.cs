/*
 * Heals the combat character given to ApplyTrait by a fixed amount whenever its map character's
 * formation reports a killed participant other than that character.
 */
using UnityEngine;

public class GainHealthWhenAllyDiesEffect : Artifact
{
    CombatCharacter _sorcerer;
    int _healthToGain;

    public GainHealthWhenAllyDiesEffect(int healthToGain, string name, string artName)
        : base(artName, name)
    {
        _healthToGain = healthToGain;
    }

    public override void ApplyTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        // Stored because ParticipantKilled needs both the heal target and the identity to skip.
        _sorcerer = combatCharacter;
        mapCharacter.Formation.ParticipantKilledEvent += ParticipantKilled;
    }

    private void ParticipantKilled(CombatCharacter cc)
    {
        // The sorcerer's own death is ignored, and every other killed participant triggers the
        // heal.
        if (cc == _sorcerer)
        {
            return;
        }
        _sorcerer.Heal(_healthToGain);
    }

    public override void RemoveTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        mapCharacter.Formation.ParticipantKilledEvent -= ParticipantKilled;
    }
}
