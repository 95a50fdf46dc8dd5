/*
 * Builds the objects a fight needs. CreateCombat puts a CombatOwner on a new GameObject,
 * initialises it with the two map characters and only then raises CombatCreatedEvent. CombatOwner
 * in turn calls CreateCombatDriver, which builds a CombatModule over both formations and a visuals
 * object loaded from a prefab. Characters are built through CreateCombatCharacter, which maps a
 * name string to a constructor on one of several helper factories. The player-side creators build
 * a CombatCharacter driven by an InputActionPicker and attach art through SetupCharacterVisuals.
 * The static fields _combatCardHand and _manaSystem are read by the picker creators, so they must
 * be assigned before those creators run.
 */
using UnityEngine;

public class CombatFactory
{
    /// <summary>
    /// CombatFormation.GetNumParticipantsOfType compares a character's Name with a member's
    /// ToString(), so each member's spelling must match a character's name exactly; for example,
    /// HolyKnight counts only characters named "HolyKnight".
    /// </summary>
    public enum CombatCharacterType { Sorcerer, Keelut, Tariaksuq, Barbarian, Militia, Soldier, Archer, Berserker, Pikemen, Monk, Scout, Cleric, HolyKnight, Kigatilik, Ogre, Mercenary, FireSpirit, Zombie, AncientBeast, Skeleton, EagleHound, FloatingEye, AirElemental, Warlock, Witch, Dragon, Phoenix, Golem, Wizard, Atshen, Akhlut, Ranger, Apprentice11, Apprentice12, Apprentice13, Apprentice21, Apprentice22, Apprentice23, Demon, Gryphon, Bandit, Lord1, Lord2, King, SkeletonKing, 
    SkeletonLord, SkeletonMage, Boneguard, Abomination, UndeadGuard, Necromancer, Shadow, Trap, Darkness, Paladin }

    /// <summary>
    /// It starts as an empty lambda, so CreateCombat can raise it with no null check when nobody
    /// has subscribed. Handlers run after CombatOwner.Init has already built and started the
    /// driver.
    /// </summary>
    public static System.Action<MapCharacter, MapCharacter> CombatCreatedEvent = (a,b) => {};

    /// <summary>
    /// The callback is handed to CombatOwner, which calls it only after the combat visuals have
    /// closed and the owner has scheduled its own GameObject for destruction.
    /// </summary>
    public static void CreateCombat(MapCharacter attackers, MapCharacter defenders, CombatOwner.CombatFinishedDelegate callback=null)
    {
        // Each combat gets its own GameObject, so the CombatOwner component's Update ticks this
        // one combat every frame until the owner destroys that object.
        GameObject owner = new GameObject("CombatOwner");
        CombatOwner combat = owner.AddComponent<CombatOwner>();
        combat.Init(attackers, defenders, callback);

        CombatCreatedEvent(attackers, defenders);
    }

    /// <summary>
    /// The visuals are created first because the CombatModule constructor passes them to every
    /// character's setup and calls BeginCombat and SetCombatState on them straight away.
    /// </summary>
    public static CombatDriver CreateCombatDriver(CombatFormation attackers, CombatFormation defenders)
    {
        CombatVisuals visuals = CreateCombatVisuals();
        CombatModule module = new CombatModule(attackers, defenders, visuals);
        CombatDriver combat = new CombatDriver(module);
        
        return combat;
    }

    /// <summary>
    /// The art prefab is loaded by character.Name from Prefabs/CharacterArt, so every name passed
    /// through here, "Battle Mage" with its space included, needs a prefab of that exact name.
    /// </summary>
    public static CombatCharacterVisuals SetupCharacterVisuals(CombatCharacter character) 
    {
        GameObject owner = Object.Instantiate(Resources.Load("Prefabs/CharacterArt/" + character.Name)) as GameObject;
        GameObject statsView = Object.Instantiate(Resources.Load("Prefabs/CombatCharacterStatsView")) as GameObject;
        // Parenting the stats view under the art object makes it follow the character's transform
        // and hides it along with the art when the art is deactivated.
        statsView.transform.parent = owner.transform;

        CombatCharacterVisuals visuals = owner.AddComponent<CombatCharacterVisuals>();
        // The visuals are seeded with the character's HP, MaxHP and Strength as they stand at this
        // point.
        visuals.Init(character.Name, statsView.GetComponent<CombatCharacterStatsView>(), character.HP, character.MaxHP, character.Strength);
        // This replaces whatever visuals the character was constructed with. In the player
        // creators that is a FakeCombatCharacterVisuals, so the returned value need not be kept by
        // the caller.
        character.Visuals = visuals;

        // Both the art and its child stats view are returned inactive and stay hidden until
        // something activates the owner object.
        owner.SetActive(false);

        return visuals;
    }

    public static CombatVisuals CreateCombatVisuals()
    {
        GameObject visuals = Object.Instantiate(Resources.Load("Prefabs/CombatVisuals")) as GameObject;

        return visuals.GetComponent<CombatVisuals>();
    }

    
    /// <summary>
    /// Builds an enemy filter holding a single rule, the front-row rule.
    /// </summary>
    public static ITargetFilter CreateBasicEnemyFrontRowTargetFilter()
    {
        return new EnemyTargetFilter(new ITargetFilterRule[]{new TargetFilterFrontRowRule()});
    }

    /// <summary>
    /// Each call makes a new attack animation. The action gets the character's Strength, the given
    /// picker, a no-cost purchaser and the character as owner.
    /// </summary>
    public static ICombatAction CreateAttack(CombatCharacter character, ITargetPicker targetPicker)
    {
        ITargetedCombatAnimation animation = CombatAnimationFactory.CreateAttackAnimation();
        return new AttackAction(character.Strength, targetPicker, animation, new NoCostActionPurchaser(), character);
    }

    /// <summary>
    /// The five player creators differ only in the first constructor argument (10 here, 6, 17, 10,
    /// 8), the boolean (false only for Battle Mage) and the name. Each one makes its own
    /// InputActionPicker instance from the card hand, tabs and end-turn button.
    /// </summary>
    public static CombatCharacter CreateLich(ISorcererManaSystem manaSystem, CardHand cardHand, Tab combatCardsTab, Tab worldCardsTab, SimpleButton endTurnButton)
    {
        CombatCharacter character = new CombatCharacter(10, 0, CreateInputActionPicker(cardHand, combatCardsTab, worldCardsTab, endTurnButton), new FakeCombatCharacterVisuals(), true, "Lich");
        // IsPlayer is set after construction; the constructor takes no flag for it.
        character.IsPlayer = true;

        // The return value is dropped because SetupCharacterVisuals already stores the visuals on
        // character.Visuals.
        SetupCharacterVisuals(character);

        return character;
    }

    public static CombatCharacter CreatePsychomancer(ISorcererManaSystem manaSystem, CardHand cardHand, Tab combatCardsTab, Tab worldCardsTab, SimpleButton endTurnButton)
    {
        CombatCharacter character = new CombatCharacter(6, 0, CreateInputActionPicker(cardHand, combatCardsTab, worldCardsTab, endTurnButton), new FakeCombatCharacterVisuals(), true, "Psychomancer");
        character.IsPlayer = true;

        SetupCharacterVisuals(character);

        return character;
    }

    public static CombatCharacter CreateBattlemage(ISorcererManaSystem manaSystem, CardHand cardHand, Tab combatCardsTab, Tab worldCardsTab, SimpleButton endTurnButton)
    {
        // "Battle Mage" is the only player name here that contains a space, and this is the only
        // player creator that passes false as the fifth argument.
        CombatCharacter character = new CombatCharacter(17, 0, CreateInputActionPicker(cardHand, combatCardsTab, worldCardsTab, endTurnButton), new FakeCombatCharacterVisuals(), false, "Battle Mage");
        character.IsPlayer = true;

        SetupCharacterVisuals(character);

        return character;
    }

    public static CombatCharacter CreateIllusionist(ISorcererManaSystem manaSystem, CardHand cardHand, Tab combatCardsTab, Tab worldCardsTab, SimpleButton endTurnButton)
    {
        CombatCharacter character = new CombatCharacter(10, 0, CreateInputActionPicker(cardHand, combatCardsTab, worldCardsTab, endTurnButton), new FakeCombatCharacterVisuals(), true, "Illusionist");
        character.IsPlayer = true;

        SetupCharacterVisuals(character);

        return character;
    }

    public static CombatCharacter CreateArchmage(ISorcererManaSystem manaSystem, CardHand cardHand, Tab combatCardsTab, Tab worldCardsTab, SimpleButton endTurnButton)
    {
        CombatCharacter character = new CombatCharacter(8, 0, CreateInputActionPicker(cardHand, combatCardsTab, worldCardsTab, endTurnButton), new FakeCombatCharacterVisuals(), true, "Archmage");
        character.IsPlayer = true;

        SetupCharacterVisuals(character);

        return character;
    }

    /// <summary>
    /// Each call instantiates a fresh InputActionPicker prefab. The picker is initialised with the
    /// static _manaSystem, so that field must be set before any player character is created.
    /// </summary>
    static InputActionPicker CreateInputActionPicker(CardHand cardHand, Tab combatCardsTab, Tab worldCardsTab, SimpleButton endTurnButton)
    {
        GameObject prefab = Object.Instantiate(Resources.Load("Prefabs/InputActionPicker")) as GameObject;
        InputActionPicker picker = prefab.GetComponent<InputActionPicker>();
        picker.Init(cardHand, combatCardsTab, worldCardsTab, endTurnButton, _manaSystem);

        return picker;
    }

    /// <summary>
    /// Both statics are shared by every combat. _combatCardHand feeds each target chooser, and
    /// _manaSystem feeds each input action picker.
    /// </summary>
    public static CardHand _combatCardHand;
    public static SorcererManaSystem _manaSystem;
    /// <summary>
    /// Each call instantiates a new UITargetPicker prefab and wraps its TargetChooser with the
    /// given filter in a new InputSingleTargetPicker.
    /// </summary>
    public static InputSingleTargetPicker CreateInputSingleTargetPicker(ITargetFilter filter)
    {
        GameObject prefab = Object.Instantiate(Resources.Load("Prefabs/UITargetPicker")) as GameObject;
        TargetChooser chooser = prefab.GetComponent<TargetChooser>();
        chooser.Init(_combatCardHand);
        return new InputSingleTargetPicker(chooser, filter);
    }

    /// <summary>
    /// Matching is on exact, case-sensitive strings. Names such as "Sorcerer", which is an enum
    /// member with no case here, or "Lich", fall through to the default branch.
    /// </summary>
    public static CombatCharacter CreateCombatCharacter(string characterName)
    {
        switch(characterName)
        {
            case "Barbarian":
            return HumanEnemyCombatFactory.CreateBarbarian();
            case "Keelut":
            return AllyFactory.CreateKeelut();
            case "Tariaksuq":
            return AllyFactory.CreateTariaksuq();
            case "Kigatilik":
            return AllyFactory.CreateKigatilik();
            case "Militia":
            return HumanEnemyCombatFactory.CreateMilitia();
            case "Soldier":
            return HumanEnemyCombatFactory.CreateSoldier();
            case "Archer":
            return HumanEnemyCombatFactory.CreateArcher();
            case "Berserker":
            return HumanEnemyCombatFactory.CreateBerserker();
            case "Pikemen":
            return HumanEnemyCombatFactory.CreatePikemen();
            case "Monk":
            return HumanEnemyCombatFactory.CreateMonk();
            case "Scout":
            return HumanEnemyCombatFactory.CreateScout();
            case "Cleric":
            return HumanEnemyCombatFactory.CreateCleric();
            case "HolyKnight":
            return HumanEnemyCombatFactory.CreateHolyKnight();
            case "Ogre":
            return AllyFactory.CreateOgre();
            case "Mercenary":
            return AllyFactory.CreateMercenary();
            case "FireSpirit":
            return AllyFactory.CreateFireSpirit();
            case "Zombie":
            return MagicEnemyFactory.CreateZombie();
            case "AncientBeast":
            return MagicEnemyFactory.CreateAncientBeast();
            case "Skeleton":
            return MagicEnemyFactory.CreateSkeleton();
            case "EagleHound":
            return MagicEnemyFactory.CreateEagleHound();
            case "FloatingEye":
            return MagicEnemyFactory.CreateFloatingEye();
            case "AirElemental":
            return MagicEnemyFactory.CreateAirElemental();
            case "Warlock":
            return MagicEnemyFactory.CreateWarlock();
            case "Witch":
            return MagicEnemyFactory.CreateWitch();
            case "Dragon":
            return MagicEnemyFactory.CreateDragon();
            case "Phoenix":
            return MagicEnemyFactory.CreatePhoenix();
            case "Golem":
            return AllyFactory.CreateGolem();
            case "Wizard":
            return HumanEnemyCombatFactory.CreateWizard();
            case "Atshen":
            return AllyFactory.CreateAtshen();
            case "Akhlut":
            return AllyFactory.CreateAkhlut();
            case "Ranger":
            return HumanEnemyCombatFactory.CreateRanger();
            case "Apprentice11":
            return AllyFactory.CreateApprentice11();
            case "Apprentice12":
            return AllyFactory.CreateApprentice12();
            case "Apprentice13":
            return AllyFactory.CreateApprentice13();
            case "Apprentice21":
            return AllyFactory.CreateApprentice21();
            case "Apprentice22":
            return AllyFactory.CreateApprentice22();
            case "Apprentice23":
            return AllyFactory.CreateApprentice23();
            case "Demon":
            return AllyFactory.CreateDemon();
            case "Gryphon":
            return AllyFactory.CreateGryphon();
            case "Bandit":
            return AllyFactory.CreateBandit();
            case "Lord1":
            return HumanEnemyCombatFactory.CreateLord1();
            case "Lord2":
            return HumanEnemyCombatFactory.CreateLord2();
            case "King":
            return HumanEnemyCombatFactory.CreateKing();

            case "SkeletonKing":
            return UndeadEnemyFactory.CreateSkeletonKing();
            case "SkeletonLord":
            return UndeadEnemyFactory.CreateSkeletonLord();
            case "SkeletonMage":
            return UndeadEnemyFactory.CreateSkeletonMage();
            case "Boneguard":
            return UndeadEnemyFactory.CreateBoneguard();
            case "Abomination":
            return UndeadEnemyFactory.CreateAbomination();
            case "UndeadGuard":
            return UndeadEnemyFactory.CreateUndeadGuard();
            case "Necromancer":
            return UndeadEnemyFactory.CreateNecromancer();
            case "Shadow":
            return AllyFactory.CreateShadow();
            case "Trap":
            return AllyFactory.CreateTrap();
            case "Darkness":
            return AllyFactory.CreateDarkness();
            case "Paladin":
            return HumanEnemyCombatFactory.CreatePaladin();

            // An unknown name is logged as an error but still yields a Barbarian, so callers
            // always receive a character.
            default:
            Debug.LogError("Couldn't find a constructor for creature of type " + characterName);
            return HumanEnemyCombatFactory.CreateBarbarian();
        }
    }
}
