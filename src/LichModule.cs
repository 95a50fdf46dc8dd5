/// <summary>
/// Builds the Lich sorcerer. It creates the combat character and adds no extra visuals. SetupSpells
/// runs the shared basic spells, queues the level-up spells, adds the starting actions, and ends
/// with FinishAddingSpells. The starting set is a Magic Dart combat action, a Consume Souls world
/// spell, and Fire Spear, Ice Shield and Summon Keelut, each made by a helper that also registers
/// it as its element's active spell. SetupArtifacts adds Blood For Power after the shared basic
/// artifacts.
/// </summary>
public class LichModule : ISorcererSubModule {
    #region ISorcererSubModule implementation
    public CombatCharacter CreateSorcerer (ISorcererManaSystem manaSystem, CardHand combatCardHand, CardHand worldCardHand, Tab combatCardsTab, Tab worldCardsTab, SimpleButton endTurnButton)
    {
        return CombatFactory.CreateLich(manaSystem, combatCardHand, combatCardsTab, worldCardsTab, endTurnButton);
    }

    public void SetupVisuals (ISorcererGameModuleVisuals visuals, ISorcererManaSystem manaSystem, CombatCharacter combatSorcerer)
    {
        // Leave this empty
    }

    public void SetupSpells (SorcererLevelUpSystem levelupSystem, CombatCharacter combatSorcerer, IWorldSpellPicker picker, PlayerCharacter pc, WorldMap worldMap, ISorcererManaSystem manaSystem, SoulEater soulEater)
    {
        // Shared basic spells are set up before anything specific to this sorcerer.
        SubModuleHelper.SetupBasicSpells(levelupSystem, combatSorcerer, picker, pc, worldMap, manaSystem);
        // More spells
        SetupLevelupSpells(levelupSystem, combatSorcerer, pc, worldMap);
        SetupActiveSpells(levelupSystem, combatSorcerer, picker, pc, manaSystem, worldMap, soulEater);

        levelupSystem.FinishAddingSpells();
    }

    /// <summary>
    /// Fire Whip is queued after the two water spells, yet it is still the third call on the fire
    /// track. Heal is queued on the earth track after the summon.
    /// </summary>
    private void SetupLevelupSpells(SorcererLevelUpSystem levelupSystem,
        CombatCharacter combatSorcerer, PlayerCharacter pc, WorldMap worldMap)
    {
        // Fire
        // 1
        levelupSystem.PrepareFireSpellForLevelup(SorcererSpellFactory.CreateExplosiveSparks(combatSorcerer));
        // 2
        levelupSystem.PrepareFireSpellForLevelup(SorcererSpellFactory.CreateFireDart(combatSorcerer));

        // Water
        // 1
        levelupSystem.PrepareWaterSpellForLevelup(SorcererSpellFactory.CreatePoison(combatSorcerer));
        // 2
        levelupSystem.PrepareWaterSpellForLevelup(SorcererSpellFactory.CreateIceArmor(combatSorcerer));

        // Fire
        // 3
        levelupSystem.PrepareFireSpellForLevelup(SorcererSpellFactory.CreateFireWhip(combatSorcerer));

        // Summons
        // 1
        levelupSystem.PrepareEarthSpellForLevelup(SorcererSpellFactory.CreateSummonAkhlut(pc.Formation, pc));
        // 2
        levelupSystem.PrepareEarthSpellForLevelup(SorcererSpellFactory.CreateHeal(combatSorcerer));
    }

    private void SetupActiveSpells(SorcererLevelUpSystem levelupSystem,
        CombatCharacter combatSorcerer, IWorldSpellPicker picker, PlayerCharacter pc, ISorcererManaSystem manaSystem, WorldMap worldMap, SoulEater soulEater)
    {
        // Magic Dart receives the mana system and becomes a combat action only, with no level-up
        // registration.
        combatSorcerer.AddAction(SorcererSpellFactory.CreateMagicDart(combatSorcerer, manaSystem));
        // Consume Souls is a world spell, so it goes to the picker and is not registered with the
        // level-up system.
        picker.AddSpell(SorcererSpellFactory.CreateConsumeSouls(combatSorcerer, pc));
        SetupFireSpear(levelupSystem, combatSorcerer);
        SetupIceShield(levelupSystem, combatSorcerer);
        SetupSummonKeelut(levelupSystem, picker, pc);
        
        // Set Action visuals
        combatSorcerer.UpdateActionVisuals();
    }

    /// <summary>
    /// Each helper creates its spell, adds it where it is used, and registers it as the active
    /// spell of its element.
    /// </summary>
    private void SetupFireSpear(SorcererLevelUpSystem levelupSystem, CombatCharacter combatSorcerer)
    {
        ICombatAction fireSpear = SorcererSpellFactory.CreateFireSpear(combatSorcerer);
        combatSorcerer.AddAction(fireSpear);
        levelupSystem.AddActiveFireSpell(fireSpear);
    }

    private void SetupIceShield(SorcererLevelUpSystem levelupSystem, CombatCharacter combatSorcerer)
    {
        ICombatAction iceShield = SorcererSpellFactory.CreateIceShield(combatSorcerer);
        combatSorcerer.AddAction(iceShield);
        levelupSystem.AddActiveWaterSpell(iceShield);
    }

    private void SetupSummonKeelut(SorcererLevelUpSystem levelupSystem, IWorldSpellPicker picker, PlayerCharacter pc)
    {
        IWorldSpell summonKeelut = SorcererSpellFactory.CreateSummonKeelut(pc.Formation, pc);
        // As a world spell, Summon Keelut goes to the picker instead of the combat actions.
        picker.AddSpell(summonKeelut);
        levelupSystem.AddActiveEarthSpell(summonKeelut);
    }

    public void SetupArtifacts(SorcererLevelUpSystem levelupSystem, ISorcererManaSystem manaSystem, SoulEater soulEater, SorcererUIManager uiManager, SpellList spellList, CombatCharacter combatSorcerer, NotorietyManager notorietyManager)
    {
        SubModuleHelper.SetupBasicArtifacts (levelupSystem, manaSystem, soulEater, spellList, combatSorcerer, notorietyManager);

        // Added after the basic artifacts, as one more artifact offered on level-up.
        levelupSystem.PrepareArtifactForLevelup(SorcererArtifactFactory.CreateBloodForPower(manaSystem));
    }
    #endregion
}
