/*
 * Builds the combat characters that can join a formation, with one public Create method per kind.
 * Each creator constructs a CombatCharacter with a RandomActionPicker, a null argument, a flag,
 * its own pair of numbers and a name. It then gives the character one or two actions, each aiming
 * through a target filter wrapped in a single, multi or all-target picker, and attaches visuals
 * through CombatFactory.SetupCharacterVisuals. A few kinds also get effects, built after the
 * visuals because an effect's animation is bound to the visuals object that setup returns. Every
 * action built directly in this class uses a NoCostActionPurchaser.
 */
using UnityEngine;

public class AllyFactory 
{


    /// <summary>
    /// Actions are added before SetupCharacterVisuals runs, an order every creator here keeps;
    /// kinds with effects add those last of all.
    /// </summary>
    public static CombatCharacter CreateKeelut ()
    {
        CombatCharacter keelut = new CombatCharacter(2, 1, new RandomActionPicker (), null, false, "Keelut");

        AddKeelutActions (keelut);
        CombatFactory.SetupCharacterVisuals (keelut);

        return keelut;
    }

    /// <summary>
    /// One attack from CombatFactory.CreateAttack that picks a single random character from
    /// whatever CombatFactory's basic enemy front-row filter lets through. Kigatilik, Ogre,
    /// Mercenary, FireSpirit, Shadow, Trap and Darkness build the same attack, so these kinds
    /// differ only in their constructor numbers, name and any effects.
    /// </summary>
    private static void AddKeelutActions (CombatCharacter keelut)
    {
        ICombatAction attackAction = CombatFactory.CreateAttack (keelut,
                                                                new RandomSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter()));
        
        keelut.AddAction (attackAction);
    }

    public static CombatCharacter CreateTariaksuq ()
    {
        CombatCharacter tariaksuq = new CombatCharacter(5, 2, new RandomActionPicker(), null, false, "Tariaksuq");
        
        AddTariaksuqActions (tariaksuq);
        CombatFactory.SetupCharacterVisuals(tariaksuq);
        
        return tariaksuq;
    }
    
    /// <summary>
    /// Unlike the front-row attackers, the filter here is built by hand from EnemyTargetFilter
    /// around a TargetFilterBackRowRule, so the one random target is drawn from what that back-row
    /// rule allows. Bandit and Apprentice22 use the same filter shape with their own action types.
    /// </summary>
    private static void AddTariaksuqActions (CombatCharacter tariaksuq)
    {
        ITargetPicker actionTargetPicker = new RandomSingleTargetPicker(
            new EnemyTargetFilter (
                new TargetFilterBackRowRule ()));
        ICombatAction attackAction = CombatFactory.CreateAttack (tariaksuq, actionTargetPicker);
        
        tariaksuq.AddAction (attackAction);
    }
    
    public static CombatCharacter CreateKigatilik ()
    {
        // Kigatilik and Ogre share the basic front-row attack; only the two leading constructor
        // numbers and the name set them apart.
        CombatCharacter kigatilik = new CombatCharacter (10, 5, new RandomActionPicker (), null, false, "Kigatilik");
        
        AddKigatilikActions (kigatilik);
        CombatFactory.SetupCharacterVisuals (kigatilik);
        
        return kigatilik;
    }
    
    private static void AddKigatilikActions (CombatCharacter kigatilik)
    {
        ICombatAction attackAction = CombatFactory.CreateAttack (kigatilik,
                new RandomSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter()));
        
        kigatilik.AddAction (attackAction);
    }
    
    public static CombatCharacter CreateOgre ()
    {
        CombatCharacter ogre = new CombatCharacter (15, 5, new RandomActionPicker (), null, false, "Ogre");
        
        AddOgreActions (ogre);
        CombatFactory.SetupCharacterVisuals (ogre);
        
        return ogre;
    }
    
    private static void AddOgreActions (CombatCharacter ogre)
    {
        ICombatAction attackAction = CombatFactory.CreateAttack (ogre,
                new RandomSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter()));
        
        ogre.AddAction (attackAction);
    }

    public static CombatCharacter CreateGolem ()
    {
        CombatCharacter golem = new CombatCharacter (12, 2, new RandomActionPicker (), null, false, "Golem");
        AddGolemActions (golem);
        CombatFactory.SetupCharacterVisuals (golem);

        return golem;
    }

    private static void AddGolemActions (CombatCharacter golem)
    {
        // AllTargetPicker replaces the random single picker the other melee kinds use, and its
        // filter is assembled here from EnemyTargetFilter and TargetFilterFrontRowRule instead of
        // coming from CombatFactory's helper.
        AllTargetPicker actionTargetPicker = new AllTargetPicker (new EnemyTargetFilter (new TargetFilterFrontRowRule () ));
        ICombatAction attackAction = CombatFactory.CreateAttack (golem, actionTargetPicker);

        golem.AddAction (attackAction);
    }

    public static CombatCharacter CreateMercenary ()
    {
        // Mercenary, like Keelut, has nothing beyond the basic front-row attack; the constructor
        // numbers are the only difference between them.
        CombatCharacter mercenary = new CombatCharacter (6, 1, new RandomActionPicker (), null, false, "Mercenary");
        
        AddMercenaryActions (mercenary);
        CombatFactory.SetupCharacterVisuals (mercenary);
        
        return mercenary;
    }
    
    private static void AddMercenaryActions (CombatCharacter mercenary)
    {
        ICombatAction attackAction = CombatFactory.CreateAttack (mercenary,
                new RandomSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter()));
        
        mercenary.AddAction (attackAction);
    }

    public static CombatCharacter CreateFireSpirit ()
    {
        CombatCharacter fireSpirit = new CombatCharacter (10, 3, new RandomActionPicker (), null, false, "FireSpirit");

        AddFireSpiritActions (fireSpirit);
        // The visuals returned by setup are kept because the effect's animation must be bound to
        // them; building the effect before this call would leave nothing to bind.
        CombatCharacterVisuals fireSpiritVisuals = CombatFactory.SetupCharacterVisuals (fireSpirit);

        CreateFireSpiritEffect (fireSpirit, fireSpiritVisuals);
        
        return fireSpirit;
    }

    private static void AddFireSpiritActions (CombatCharacter fireSpirit)
    {
        ICombatAction attackAction = CombatFactory.CreateAttack (fireSpirit,
                new RandomSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter()));
        fireSpirit.AddAction (attackAction);
    }

    private static void CreateFireSpiritEffect (CombatCharacter fireSpirit,
                                         CombatCharacterVisuals fireSpiritVisuals)
    {
        // The animation is given its owner visuals and the shared SFXAudioManager before it is
        // handed to the effect, so the effect receives a fully prepared animation.
        ITargetedCombatAnimation fireSpiritAnimation = CombatAnimationFactory.CreateAttackAnimation ();
        fireSpiritAnimation.SetOwnerVisuals (fireSpiritVisuals);
        fireSpiritAnimation.SetAudioManager (SFXAudioManager.Instance);

        // The effect object is not stored anywhere: only its constructor runs here, with the
        // character, the number 2, the prepared animation and a false flag.
        new PikemenEffect (fireSpirit, 2, fireSpiritAnimation, false);
    }
    
    public static CombatCharacter CreateAtshen ()
    {
        CombatCharacter atshen = new CombatCharacter (5, 3, new RandomActionPicker (),
                                                       null, false, "Atshen");

        // The action comes from a local helper instead of CombatFactory.CreateAttack, so that a
        // delegate can be attached alongside the damage.
        DamageTargetsAction atshenAction = CreateAtshenAction(atshen);
        atshen.AddAction(atshenAction);
        CombatFactory.SetupCharacterVisuals (atshen);
        
        return atshen;
    }

    private static DamageAndDoSomething CreateAtshenAction (CombatCharacter atshen)
    {
        // The delegate heals whatever owner it is given by 1. atshen.Strength is evaluated once,
        // here, and that value is what the constructor receives; the animation comes from
        // EnemyCombatAnimationFactory rather than the generic CombatAnimationFactory.
        return new DamageAndDoSomething (delegate (CombatCharacter owner){ owner.Heal (1); },
                                        atshen.Strength,
                                        new RandomSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter()),
                                        EnemyCombatAnimationFactory.CreateAtshenAttackAnimation(),
                                        new NoCostActionPurchaser (),
                                        atshen, true, false, "Attack", "Attack");
    }
    
    public static CombatCharacter CreateAkhlut ()
    {
        CombatCharacter hlut = new CombatCharacter (4, 2, new RandomActionPicker (), null, false, "Akhlut");

        DamageTargetsAction hlutAction = CreateAkhlutAction(hlut);
        hlut.AddAction(hlutAction);
        CombatFactory.SetupCharacterVisuals (hlut);
        
        return hlut;
    }

    private static DamageAndDoSomething CreateAkhlutAction (CombatCharacter hlut)
    {
        // Each run of the delegate raises the owner's Strength by 1, so repeated runs keep adding
        // to it, for example 3 becomes 4 and then 5. The damage argument is hlut.Strength as read
        // at build time.
        return new DamageAndDoSomething (delegate (CombatCharacter owner){ owner.Strength++; },
                                        hlut.Strength,
                                        new RandomSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter()),
                                        CombatAnimationFactory.CreateAttackAnimation(),
                                        new NoCostActionPurchaser (),
                                        hlut, true, false, "Attack", "Attack");
    }
    
    public static CombatCharacter CreateApprentice11 ()
    {
        // Every apprentice kind passes true for the constructor flag, where every other kind in
        // this class passes false.
        CombatCharacter apprentice = new CombatCharacter (2, 2, new RandomActionPicker (), null, true, "Apprentice11");
        
        DamageTargetsAction apprenticeAction = CreateApprentice11Action(apprentice);
        apprentice.AddAction(apprenticeAction);
        CombatFactory.SetupCharacterVisuals (apprentice);
        
        return apprentice;
    }
    
    private static DamageTargetsAction CreateApprentice11Action (CombatCharacter apprentice)
    {
        // A ranged attack on one random front-row enemy with the witch animation; the same
        // settings are reused by Apprentice13's damage action and Apprentice21.
        return new DamageTargetsAction (apprentice.Strength,
                                        new RandomSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter()),
                                        EnemyCombatAnimationFactory.CreateWitchAttackAnimation(),
                                        new NoCostActionPurchaser (),
                                        apprentice, true, false, "Ranged Attack", "Ranged Attack");
    }

    public static CombatCharacter CreateApprentice12 ()
    {
        CombatCharacter apprentice = new CombatCharacter (2, 2, new RandomActionPicker (), null, true, "Apprentice12");
        
        DamageTargetsAction apprenticeAction = CreateApprentice12Action(apprentice);
        apprentice.AddAction(apprenticeAction);
        CombatFactory.SetupCharacterVisuals (apprentice);
        
        return apprentice;
    }
    
    private static DamageTargetsAction CreateApprentice12Action (CombatCharacter apprentice)
    {
        // This matches Apprentice11's action in every argument except the second trailing flag,
        // which is true here and false there.
        return new DamageTargetsAction (apprentice.Strength,
                                        new RandomSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter()),
                                        EnemyCombatAnimationFactory.CreateWitchAttackAnimation(),
                                        new NoCostActionPurchaser (),
                                        apprentice, true, true, "Ranged Attack", "Ranged Attack");
    }
    
    public static CombatCharacter CreateApprentice13 ()
    {
        CombatCharacter apprentice = new CombatCharacter (2, 2, new RandomActionPicker (), null, true, "Apprentice13");
        
        // The block action is added before the damage action, so it sits first in the character's
        // action list.
        BlockTargetsAction apprenticeBlockAction = CreateApprentice13BlockAction(apprentice);
        apprentice.AddAction(apprenticeBlockAction);

        DamageTargetsAction apprenticeAction = CreateApprentice13DamageAction(apprentice);
        apprentice.AddAction(apprenticeAction);

        CombatFactory.SetupCharacterVisuals (apprentice);
        
        return apprentice;
    }
    
    private static DamageTargetsAction CreateApprentice13DamageAction (CombatCharacter apprentice)
    {
        return new DamageTargetsAction (apprentice.Strength,
                                        new RandomSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter()),
                                        EnemyCombatAnimationFactory.CreateWitchAttackAnimation(),
                                        new NoCostActionPurchaser (),
                                        apprentice, true, false, "Ranged Attack", "Ranged Attack");
    }

    private static BlockTargetsAction CreateApprentice13BlockAction (CombatCharacter apprentice)
    {
        // Aims at one random ally through AllyTargetFilter, passes 3 after the owner, and gives
        // empty strings where the damage actions pass names such as "Ranged Attack".
        return new BlockTargetsAction (EnemyCombatAnimationFactory.CreateMonkBuffAnimation(),
                                        new RandomSingleTargetPicker (new AllyTargetFilter ()),
                                        new NoCostActionPurchaser (),
                                        apprentice, 3, true, false, string.Empty, string.Empty);
    }

    public static CombatCharacter CreateApprentice21 ()
    {
        // Apprentice21 reuses Apprentice11's attack settings and differs only in the constructor
        // numbers, 5 and 3 instead of 2 and 2.
        CombatCharacter apprentice = new CombatCharacter (5, 3, new RandomActionPicker (), null, true, "Apprentice21");
        
        DamageTargetsAction apprenticeAction = CreateApprentice21Action(apprentice);
        apprentice.AddAction(apprenticeAction);
        CombatFactory.SetupCharacterVisuals (apprentice);
        
        return apprentice;
    }
    
    private static DamageTargetsAction CreateApprentice21Action (CombatCharacter apprentice)
    {
        return new DamageTargetsAction (apprentice.Strength,
                                        new RandomSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter()),
                                        EnemyCombatAnimationFactory.CreateWitchAttackAnimation(),
                                        new NoCostActionPurchaser (),
                                        apprentice, true, false, "Ranged Attack", "Ranged Attack");
    }
    
    public static CombatCharacter CreateApprentice22 ()
    {
        CombatCharacter apprentice = new CombatCharacter (5, 3, new RandomActionPicker (), null, true, "Apprentice22");
        
        DamageTargetsAction apprenticeAction = CreateApprentice22Action(apprentice);
        apprentice.AddAction(apprenticeAction);
        CombatFactory.SetupCharacterVisuals (apprentice);
        
        return apprentice;
    }
    
    private static DamageTargetsAction CreateApprentice22Action (CombatCharacter apprentice)
    {
        // Same back-row filter shape as Tariaksuq and Bandit, giving Apprentice22 a ranged attack
        // on one random back-row enemy.
        ITargetFilter targetFilter = new EnemyTargetFilter (new TargetFilterBackRowRule());
        return new DamageTargetsAction (apprentice.Strength,
                                        new RandomSingleTargetPicker (targetFilter),
                                        EnemyCombatAnimationFactory.CreateWitchAttackAnimation(),
                                        new NoCostActionPurchaser (),
                                        apprentice, true, false, "Ranged Attack", "Ranged Attack");
    }

    public static CombatCharacter CreateApprentice23 ()
    {
        CombatCharacter apprentice = new CombatCharacter (5, 3, new RandomActionPicker (), null, true, "Apprentice23");
        
        DamageTargetsAction apprenticeAction = CreateApprentice23Action(apprentice);
        apprentice.AddAction(apprenticeAction);
        CombatFactory.SetupCharacterVisuals (apprentice);
        
        return apprentice;
    }
    
    private static DamageTargetsAction CreateApprentice23Action (CombatCharacter apprentice)
    {
        ITargetFilter targetFilter = CombatFactory.CreateBasicEnemyFrontRowTargetFilter ();
        // RandomMultiTargetPicker is given the front-row filter, 2 and true. Demon builds the same
        // picker and animation, but passes false, false for the trailing flags where Apprentice23
        // passes true, false.
        RandomMultiTargetPicker targetPicker = new RandomMultiTargetPicker (targetFilter, 2, true);
        return new DamageTargetsAction (apprentice.Strength,
                                        targetPicker,
                                        CombatAnimationFactory.CreateExplosiveSparksAnimation(),
                                        new NoCostActionPurchaser (),
                                        apprentice, true, false, "Ranged Attack", "Ranged Attack");
    }

    public static CombatCharacter CreateDemon ()
    {
        CombatCharacter demon = new CombatCharacter (12, 4, new RandomActionPicker (), null, false, "Demon");
        
        DamageTargetsAction demonAction = CreateDemonAction(demon);
        demon.AddAction(demonAction);
        CombatFactory.SetupCharacterVisuals (demon);
        
        return demon;
    }

    private static DamageTargetsAction CreateDemonAction (CombatCharacter demon)
    {
        ITargetFilter targetFilter = CombatFactory.CreateBasicEnemyFrontRowTargetFilter ();
        // Same multi-target front-row picker and explosive sparks animation as Apprentice23.
        RandomMultiTargetPicker targetPicker = new RandomMultiTargetPicker (targetFilter, 2, true);
        return new DamageTargetsAction (demon.Strength,
                                        targetPicker,
                                        CombatAnimationFactory.CreateExplosiveSparksAnimation(),
                                        new NoCostActionPurchaser (),
                                        demon, false, false, "Attack", "Attack");
    }

    public static CombatCharacter CreateGryphon ()
    {
        CombatCharacter gryphon = new CombatCharacter (8, 3, new RandomActionPicker (), null, false, "Gryphon");
        
        DamageTargetsAction gryphonAction = CreateGryphonAction(gryphon);
        gryphon.AddAction(gryphonAction);
        CombatFactory.SetupCharacterVisuals (gryphon);
        
        return gryphon;
    }
    
    private static DamageTargetsAction CreateGryphonAction (CombatCharacter gryphon)
    {
        // The trailing flags are false, true; Apprentice12 is the only other kind here whose
        // second flag is true.
        return new DamageTargetsAction (gryphon.Strength,
                                        new RandomSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter ()),
                                        CombatAnimationFactory.CreateAttackAnimation(),
                                        new NoCostActionPurchaser (),
                                        gryphon, false, true, "Attack", "Attack");
    }

    public static CombatCharacter CreateBandit ()
    {
        CombatCharacter bandit = new CombatCharacter (6, 2, new RandomActionPicker (), null, false, "Bandit");
        
        DamageTargetsAction banditAction = CreateBanditAction(bandit);
        bandit.AddAction(banditAction);
        CombatFactory.SetupCharacterVisuals (bandit);
        
        return bandit;
    }
    
    private static DamageTargetsAction CreateBanditAction (CombatCharacter bandit)
    {
        // A back-row attacker like Tariaksuq, but built directly as a DamageTargetsAction with the
        // generic attack animation and false for both trailing flags.
        ITargetedCombatAnimation animation = CombatAnimationFactory.CreateAttackAnimation ();
        ITargetFilter targetFilter = new EnemyTargetFilter (new TargetFilterBackRowRule());
        
        return new DamageTargetsAction (bandit.Strength,
                                        new RandomSingleTargetPicker (targetFilter),
                                        animation,
                                        new NoCostActionPurchaser (),
                                        bandit, false, false, "Attack", "Attack");
    }

    public static CombatCharacter CreateShadow ()
    {
        // Shadow, Trap and Darkness all pass 1 and 2 to the constructor; Darkness differs from
        // Shadow only in its name.
        CombatCharacter shadow = new CombatCharacter (1, 2, new RandomActionPicker (), null, false, "Shadow");

        AddShadowActions (shadow);
        CombatFactory.SetupCharacterVisuals (shadow);

        // ShadowEffect needs only the character, so Shadow discards the visuals, but the effect is
        // still created after setup, as in the other kinds with effects.
        CreateShadowEffect (shadow);

        return shadow;
    }

    private static void AddShadowActions (CombatCharacter shadow)
    {
        ICombatAction attackAction = CombatFactory.CreateAttack (shadow,
                new RandomSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter()));
        shadow.AddAction (attackAction);
    }

    private static void CreateShadowEffect (CombatCharacter shadow)
    {
        // The effect is constructed and not stored; its constructor is the only code that runs
        // here.
        new ShadowEffect (shadow);
    }

    public static CombatCharacter CreateTrap ()
    {
        CombatCharacter trap = new CombatCharacter (1, 2, new RandomActionPicker (), null, false, "Trap");
        
        AddTrapActions (trap);

        // The visuals are kept for the trap's animation, in the same way as FireSpirit.
        CombatCharacterVisuals trapVisuals = CombatFactory.SetupCharacterVisuals (trap);

        CreateTrapEffect (trap, trapVisuals);
        
        return trap;
    }
    
    private static void AddTrapActions (CombatCharacter trap)
    {
        ICombatAction attackAction = CombatFactory.CreateAttack (trap,
                new RandomSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter()));
        trap.AddAction (attackAction);
    }
    
    private static void CreateTrapEffect (CombatCharacter trap,
                                         CombatCharacterVisuals trapVisuals)
    {
        // Trap receives the same ShadowEffect as Shadow and Darkness, created before TrapEffect;
        // neither effect object is kept.
        new ShadowEffect (trap);

        ITargetedCombatAnimation trapAnimation = CombatAnimationFactory.CreateAttackAnimation ();
        trapAnimation.SetOwnerVisuals (trapVisuals);
        trapAnimation.SetAudioManager (SFXAudioManager.Instance);

        // TrapEffect gets the number 2 and an animation bound to the trap's visuals and the shared
        // audio manager.
        new TrapEffect (trap, 2, trapAnimation);
    }

    public static CombatCharacter CreateDarkness ()
    {
        CombatCharacter darkness = new CombatCharacter (1, 2, new RandomActionPicker (), null, false, "Darkness");

        AddDarknessActions (darkness);
        CombatFactory.SetupCharacterVisuals (darkness);

        CreateDarknessEffect (darkness);

        return darkness;
    }

    private static void AddDarknessActions (CombatCharacter darkness)
    {
        ICombatAction attackAction = CombatFactory.CreateAttack (darkness,
                new RandomSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter()));
        darkness.AddAction (attackAction);
    }

    private static void CreateDarknessEffect (CombatCharacter darkness)
    {
        new ShadowEffect (darkness);
    }
}
