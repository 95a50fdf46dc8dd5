/// <summary>
/// Artifact that raises the maximum HP of the character given at construction, not the one passed
/// to ApplyTrait, by a fixed amount, and lowers it again on removal.
/// </summary>
public class IncreaseMaxHP : Artifact
{
    private CombatCharacter _toIncrease;
    private int _amountToIncreaseHP;

    public IncreaseMaxHP(CombatCharacter toAffect, int amountToIncreaseHP, string name, string artName) : base(artName, name)
    {
        _toIncrease = toAffect;
        _amountToIncreaseHP = amountToIncreaseHP;
    }

    public override void ApplyTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        // Works from the current MaxHP, so applying twice without removing adds the amount twice.
        _toIncrease.UpdateMaxHP(_toIncrease.MaxHP + _amountToIncreaseHP);
    }

    public override void RemoveTrait (CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        _toIncrease.UpdateMaxHP(_toIncrease.MaxHP - _amountToIncreaseHP);
    }
}
