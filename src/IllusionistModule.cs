/// <summary>
/// Builds the Illusionist sorcerer. It creates the combat character, adds shadow mana to the game,
/// and registers spells and artifacts with the level-up system. SetupSpells starts with the shared
/// basic spells, then queues the level-up spells, then adds the starting actions, and ends with
/// FinishAddingSpells once every spell has been handed over. SetupArtifacts adds Blood For Power on
/// top of the shared basic artifacts.
/// </summary>
public class IllusionistModule : ISorcererSubModule {
    #region ISorcererSubModule implementation
    public CombatCharacter CreateSorcerer (ISorcererManaSystem manaSystem, CardHand combatCardHand, CardHand worldCardHand, Tab combatCardsTab, Tab worldCardsTab, SimpleButton endTurnButton)
    {
        return CombatFactory.CreateIllusionist(manaSystem, combatCardHand, combatCardsTab, worldCardsTab, endTurnButton);
    }

    public void SetupVisuals (ISorcererGameModuleVisuals visuals, ISorcererManaSystem manaSystem, CombatCharacter combatSorcerer)
    {
        ShadowManaFactory.AddShadowManaToGame();
    }

    public void SetupSpells (SorcererLevelUpSystem levelupSystem, CombatCharacter combatSorcerer, IWorldSpellPicker picker, PlayerCharacter pc, WorldMap worldMap, ISorcererManaSystem manaSystem, SoulEater soulEater)
    {
        // Basic spells go first, so the spells queued below follow the shared ones.
        SubModuleHelper.SetupBasicSpells(levelupSystem, combatSorcerer, picker, pc, worldMap, manaSystem);
        // More spells
        SetupLevelupSpells(levelupSystem, combatSorcerer, pc, worldMap);
        SetupActiveSpells(levelupSystem, combatSorcerer, picker, pc, manaSystem, worldMap);

        levelupSystem.FinishAddingSpells();
    }

    /// <summary>
    /// Queues three fire spells, two water spells and two earth spells. Within each element, the
    /// order of the calls gives the numbered order. Heal is queued on the earth track next to the
    /// summon.
    /// </summary>
    private void SetupLevelupSpells(SorcererLevelUpSystem levelupSystem,
        CombatCharacter combatSorcerer, PlayerCharacter pc, WorldMap worldMap)
    {
        // Fire
        // 1
        levelupSystem.PrepareFireSpellForLevelup(SorcererSpellFactory.CreateExplosiveSparks(combatSorcerer));
        // 2
        levelupSystem.PrepareFireSpellForLevelup(SorcererSpellFactory.CreateFireDart(combatSorcerer));
        // 3
        levelupSystem.PrepareFireSpellForLevelup(SorcererSpellFactory.CreateFireWhip(combatSorcerer));

        // Water
        // 1
        levelupSystem.PrepareWaterSpellForLevelup(SorcererSpellFactory.CreatePoison(combatSorcerer));
        // 2
        levelupSystem.PrepareWaterSpellForLevelup(SorcererSpellFactory.CreateIceArmor(combatSorcerer));

        // Summons
        // 1
        levelupSystem.PrepareEarthSpellForLevelup(SorcererSpellFactory.CreateSummonAkhlut(pc.Formation, pc));
        // 2
        levelupSystem.PrepareEarthSpellForLevelup(SorcererSpellFactory.CreateHeal(combatSorcerer));
    }
    /// <summary>
    /// Each combat spell is added to the sorcerer's actions. Only Fire Spear, Ice Shield and Summon
    /// Keelut are also registered as the active spell of their element. UpdateActionVisuals runs
    /// after every AddAction so the visuals show the full action list.
    /// </summary>
    private void SetupActiveSpells(SorcererLevelUpSystem levelupSystem,
        CombatCharacter combatSorcerer, IWorldSpellPicker picker, PlayerCharacter pc, ISorcererManaSystem manaSystem, WorldMap worldMap)
    {
        ICombatAction fireSpear = SorcererSpellFactory.CreateFireSpear(combatSorcerer);
        combatSorcerer.AddAction(fireSpear);
        levelupSystem.AddActiveFireSpell(fireSpear);

        ICombatAction iceShield = SorcererSpellFactory.CreateIceShield(combatSorcerer);
        combatSorcerer.AddAction(iceShield);
        levelupSystem.AddActiveWaterSpell(iceShield);

        // Channel Shadow, Disappear, Summon Trap and Summon Darkness become combat actions only
        // and are not registered with the level-up system.
        ICombatAction channelShadow = SorcererSpellFactory.CreateChannelShadow(combatSorcerer);
        combatSorcerer.AddAction(channelShadow);

        ICombatAction disappear = SorcererSpellFactory.CreateDisappear(combatSorcerer);
        combatSorcerer.AddAction(disappear);

        ICombatAction summonTrap = SorcererSpellFactory.CreateSummonTrap(combatSorcerer);
        combatSorcerer.AddAction(summonTrap);

        ICombatAction summonDarkness = SorcererSpellFactory.CreateSummonDarkness(combatSorcerer);
        combatSorcerer.AddAction(summonDarkness);

        // Summon Keelut is a world spell, so it goes to the world spell picker rather than the
        // combat actions.
        IWorldSpell summonKeelut = SorcererSpellFactory.CreateSummonKeelut(pc.Formation, pc);
        picker.AddSpell(summonKeelut);
        levelupSystem.AddActiveEarthSpell(summonKeelut);

        // Set Action visuals
        combatSorcerer.UpdateActionVisuals();
    }

    public void SetupArtifacts(SorcererLevelUpSystem levelupSystem, ISorcererManaSystem manaSystem, SoulEater soulEater, SorcererUIManager uiManager, SpellList spellList, CombatCharacter combatSorcerer, NotorietyManager notorietyManager)
    {
        SubModuleHelper.SetupBasicArtifacts (levelupSystem, manaSystem, soulEater, spellList, combatSorcerer, notorietyManager);

        // Added after the basic artifacts, as one more artifact offered on level-up.
        levelupSystem.PrepareArtifactForLevelup(SorcererArtifactFactory.CreateBloodForPower(manaSystem));
    }
    #endregion
}
