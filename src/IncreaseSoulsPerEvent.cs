/// <summary>
/// Artifact that adds its amount to the static extra-souls-per-event counter on EventRewardFactory.
/// Several instances stack, and each one subtracts only its own amount on removal.
/// </summary>
public class IncreaseSoulsPerEvent : Artifact
{
    int _extraSouls;

    public IncreaseSoulsPerEvent(int extraSouls, string name, string artName) : base(artName, name)
    {
        _extraSouls = extraSouls;
    }

    public override void ApplyTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        EventRewardFactory._extraSoulsPerEvent += _extraSouls;
    }

    public override void RemoveTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        EventRewardFactory._extraSoulsPerEvent -= _extraSouls;
    }
}
