/*
 * Builds the magic enemy types for combat, each a new CombatCharacter with a RandomActionPicker,
 * following the same construct, target, action and visuals sequence as the human enemy factory.
 * Most use CombatFactory.CreateAttack over the basic enemy front-row filter. The others build
 * DamageTargetsAction, BlockTargetsAction, BurnManaAction or DamageAndDoSomething directly to
 * choose their own animation or target rule. The static _manaSystem is the only shared state, and
 * only CreateFloatingEye reads it, so it must be registered before that call.
 */
using UnityEngine;

public class MagicEnemyFactory {
	public static ISorcererManaSystem _manaSystem;

	public MagicEnemyFactory() {
	}

	public static CombatCharacter CreateZombie() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter zombie = new CombatCharacter(1, 1, actionPicker, null, false, "Zombie");
		ITargetPicker targetPicker = new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter());
		ICombatAction attackAction = CombatFactory.CreateAttack(zombie, targetPicker);
		zombie.AddAction(attackAction);

		CombatFactory.SetupCharacterVisuals(zombie);
		return zombie;
	}

	public static CombatCharacter CreateSkeleton() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter skeleton = new CombatCharacter(1, 1, actionPicker, null, false, "Skeleton");
		ITargetPicker targetPicker = new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter());
		ICombatAction attackAction = CombatFactory.CreateAttack(skeleton, targetPicker);
		skeleton.AddAction(attackAction);
		// ArmorEffect receives the skeleton with 1 and -1 and is not stored. The Dragon gets the
		// same effect with the same arguments.
		new ArmorEffect(skeleton, 1, -1);

		CombatFactory.SetupCharacterVisuals(skeleton);
		return skeleton;
	}
	
	public static CombatCharacter CreateAncientBeast() { //2 health
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter ancientBeast = new CombatCharacter(2, 3, actionPicker, null, false, "AncientBeast");
		ITargetPicker targetPicker = new RandomMultiTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter(), 2, false);
		ICombatAction attackAction = CombatFactory.CreateAttack(ancientBeast, targetPicker);
		ancientBeast.AddAction(attackAction);

		CombatFactory.SetupCharacterVisuals(ancientBeast);
		return ancientBeast;
	}

	public static CombatCharacter CreateEagleHound() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter eagleHound = new CombatCharacter(2, 3, actionPicker, null, false, "EagleHound");
		ITargetPicker targetPicker = new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter());
		ICombatAction attackAction = CombatFactory.CreateAttack(eagleHound, targetPicker);
		eagleHound.AddAction(attackAction);

		// A second action is added, so the EagleHound holds two: the standard front-row attack,
		// and one whose target comes only from enemies passing TargetFilterBackRowRule. Both are
		// built from eagleHound.Strength.
		ITargetedCombatAnimation combatAnimation = CombatAnimationFactory.CreateAttackAnimation();
		ITargetFilter targetFilter = new EnemyTargetFilter(new ITargetFilterRule[] { new TargetFilterBackRowRule() });
		ICombatAction rangedAttackAction = new DamageTargetsAction(eagleHound.Strength, new RandomSingleTargetPicker(targetFilter), combatAnimation,
		                                                   new NoCostActionPurchaser(), eagleHound, false, false, "Attack", "Attack");

		eagleHound.AddAction(rangedAttackAction);
		
		CombatFactory.SetupCharacterVisuals(eagleHound);
		return eagleHound;
	}
	public static CombatCharacter CreateFloatingEye() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter floatingEye = new CombatCharacter(2, 1, actionPicker, null, true, "FloatingEye");
		// Unlike most builders here, the visuals are set up before the action is created.
		CombatFactory.SetupCharacterVisuals(floatingEye);
		ITargetedCombatAnimation combatAnimation = EnemyCombatAnimationFactory.CreateFloatingEyeAttackAnimation();
		ITargetFilter targetFilter = new EnemyTargetFilter(new ITargetFilterRule[] { new TargetFilterBackRowRule() });
		// The current _manaSystem is handed to the action here, so if the field is still null at
		// this moment the action gets a null system. The arguments are completed by 1 and two
		// empty strings.
		ICombatAction rangedAttackAction = new BurnManaAction(floatingEye.Strength, new RandomSingleTargetPicker(targetFilter), combatAnimation,
		                                                      new NoCostActionPurchaser(), floatingEye, _manaSystem, 1, string.Empty, string.Empty);
		
		floatingEye.AddAction(rangedAttackAction);
		return floatingEye;
	}
	public static CombatCharacter CreateAirElemental() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter airElemental = new CombatCharacter(3, 2, actionPicker, null, true, "AirElemental");
		// The shield's ally picker makes one random pick over an unrestricted ally filter, whereas
		// the Monk's shield takes every ally. It passes 3 where the Monk passes 1.
		ITargetPicker allyTargetPicker = new RandomSingleTargetPicker(new AllyTargetFilter(new ITargetFilterRule[0]));
		ITargetedCombatAnimation shieldingAnimation = EnemyCombatAnimationFactory.CreateMonkBuffAnimation();

		ICombatAction shieldingAction = new BlockTargetsAction(shieldingAnimation,
		                                                       allyTargetPicker,
		                                                       new NoCostActionPurchaser(), airElemental, 3, true, false, string.Empty, string.Empty);
		airElemental.AddAction(shieldingAction);

		ITargetPicker targetPicker = new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter());
		ITargetedCombatAnimation combatAnimation = EnemyCombatAnimationFactory.CreateAirElementalAttackAnimation();
		ICombatAction attackAction = new DamageTargetsAction(airElemental.Strength, targetPicker, combatAnimation,
		                                                     new NoCostActionPurchaser(), airElemental, true, false, "Ranged Attack", "Ranged Attack");
		airElemental.AddAction(attackAction);
		CombatFactory.SetupCharacterVisuals(airElemental);

		return airElemental;
	}
	public static CombatCharacter CreateWarlock() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter warlock = new CombatCharacter(3, 3, actionPicker, null, true, "Warlock");

		// DamageAndDoSomething is stored as a DamageTargetsAction. The delegate it receives takes
		// the owner and calls AddBlock(1) on it.
		DamageTargetsAction attackActionEffect = new DamageAndDoSomething(delegate(CombatCharacter owner) { owner.AddBlock(1); }, warlock.Strength, new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter()),
		                                                                  EnemyCombatAnimationFactory.CreateWarlockAttackAnimation(), new NoCostActionPurchaser(), warlock, true, false,
		                                                                  "Shoot","Shoot");
		warlock.AddAction(attackActionEffect);
		CombatFactory.SetupCharacterVisuals(warlock);
		return warlock;
	}

	public static CombatCharacter CreateWitch() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter witch = new CombatCharacter(2, 1, actionPicker, null, true, "Witch");
		ITargetFilter targetFilter = new EnemyTargetFilter(new ITargetFilterRule[] { new TargetFilterFrontRowRule() });
		AllTargetPicker targetPicker = new AllTargetPicker(targetFilter);
		ICombatAction attackAction = new DamageTargetsAction(witch.Strength, targetPicker, EnemyCombatAnimationFactory.CreateWitchAttackAnimation(),
		                                                     new NoCostActionPurchaser(), witch, true, false, "Shoot", "Shoot");
		witch.AddAction(attackAction);

		CombatFactory.SetupCharacterVisuals(witch);
		return witch;
	}
	public static CombatCharacter CreateDragon() { //Bigger Skeleton
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter dragon = new CombatCharacter(10, 4, actionPicker, null, false, "Dragon");
		ITargetPicker targetPicker = new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter());
		ICombatAction attackAction = CombatFactory.CreateAttack(dragon, targetPicker);
		dragon.AddAction(attackAction);
		new ArmorEffect(dragon, 1, -1);
		CombatFactory.SetupCharacterVisuals(dragon);
		return dragon;
	}
	public static CombatCharacter CreatePhoenix() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter phoenix = new CombatCharacter(1, 1, actionPicker, null, false, "Phoenix");
		ITargetPicker targetPicker = new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter());
		ICombatAction attackAction = CombatFactory.CreateAttack(phoenix, targetPicker);
		phoenix.AddAction(attackAction);

		// The effect is held only in a local. The constructor call, with 3 and 2, is where it
		// receives the phoenix.
		PhoenixEffect eff = new PhoenixEffect(phoenix, 3, 2);

		CombatFactory.SetupCharacterVisuals(phoenix);
		return phoenix;
	}
}
