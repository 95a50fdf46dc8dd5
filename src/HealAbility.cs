/*
 * This class manages the Heal ability - knows how to activate it and disable it
 * as needed.
 * 
 */

public class HealAbility
{
    /// <summary>
    /// Souls spent per heal; the ability is usable only while Souls is at least this much.
    /// </summary>
    public const int kSoulCost = 10;

    private SoulEater _soulEater;
    private PlayerCharacter _pc;
    private CombatCharacter _sorcerer;
    private IHealAbilityVisuals _healVisuals;

    public HealAbility(SoulEater soulEater, PlayerCharacter pc, CombatCharacter sorcerer,
            IHealAbilityVisuals healVisuals)
    {
        _soulEater = soulEater;
        _pc = pc;
        _sorcerer = sorcerer;
        _healVisuals = healVisuals;

        // Visuals own the button and call back into Activate, gated by CanUse.
        _healVisuals.Init(Activate, CanUse);
    }

    private bool CanUse()
    {
        return _soulEater.Souls >= kSoulCost;
    }

    /// <summary>
    /// Heals by MaxHP, which fully restores health, then uses up the player's turn.
    /// </summary>
    private void Activate()
    {
        _soulEater.ConsumeSouls(kSoulCost);
        _sorcerer.Heal(_sorcerer.MaxHP);
        _pc.EndTurn();
    }
}
