/*
 * Builds undead enemy CombatCharacters. Each gets a RandomActionPicker, a name, one attack action,
 * any extra effects and then its visuals. Melee types use CombatFactory.CreateAttack with one
 * random front-row target. Ranged types and the Abomination build a DamageTargetsAction with a
 * NoCostActionPurchaser, so their attack never costs anything.
 */
using UnityEngine;

public class UndeadEnemyFactory {
	public static CombatCharacter CreateBoneguard() {
		CombatCharacter boneguard = new CombatCharacter( 4, 3, new RandomActionPicker(), null, false, "Boneguard");
		boneguard.AddAction(CombatFactory.CreateAttack(boneguard, new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter())));
		// Constructed only for its effect on boneguard; the instance is not kept here.
		new ArmorEffect(boneguard, 2, -1);
		CombatFactory.SetupCharacterVisuals(boneguard);
		return boneguard;
	}
	public static CombatCharacter CreateSkeletonKing() {
		CombatCharacter skeleKing = new CombatCharacter( 6, 3, new RandomActionPicker(), null, false, "SkeletonKing");
		skeleKing.AddAction(CombatFactory.CreateAttack(skeleKing, new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter())));
		new ArmorEffect(skeleKing, 1, -1);
		// ApplyTrait is given null as its second argument and empty strings for both text
		// arguments; the SkeletonKing is the one type here with both armour and this trait.
		new AllyStrengthIncreasingEffect(1, string.Empty, string.Empty).ApplyTrait(skeleKing, null);
		CombatFactory.SetupCharacterVisuals(skeleKing);
		return skeleKing;
	}
	public static CombatCharacter CreateSkeletonLord() {
		CombatCharacter skeleLord = new CombatCharacter( 2, 2, new RandomActionPicker(), null, false, "SkeletonLord");
		skeleLord.AddAction(CombatFactory.CreateAttack(skeleLord, new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter())));
		new AllyStrengthIncreasingEffect(1, string.Empty, string.Empty).ApplyTrait(skeleLord, null);
		CombatFactory.SetupCharacterVisuals(skeleLord);
		return skeleLord;
	}
	public static CombatCharacter CreateSkeletonMage() {
		// Passes true where the melee types pass false.
		CombatCharacter skeleMage = new CombatCharacter( 1, 2, new RandomActionPicker(), null, true, "SkeletonMage");
		ITargetedCombatAnimation attackAnimation = EnemyCombatAnimationFactory.CreateAirElementalAttackAnimation();
		// Damage comes from skeleMage.Strength, and "Ranged Attack" fills both text parameters.
		DamageTargetsAction attackAction = new DamageTargetsAction(skeleMage.Strength, new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter()), attackAnimation, new NoCostActionPurchaser(), skeleMage, true, false, "Ranged Attack", "Ranged Attack");
		skeleMage.AddAction(attackAction);
		CombatFactory.SetupCharacterVisuals(skeleMage);
		return skeleMage;
	}

	public static CombatCharacter CreateUndeadGuard() {
		CombatCharacter undeadGuard = new CombatCharacter( 4, 2, new RandomActionPicker(), null, false, "UndeadGuard");
		undeadGuard.AddAction(CombatFactory.CreateAttack(undeadGuard, new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter())));
		// Visuals are created before the PikemenEffect because its animation needs them through
		// SetOwnerVisuals.
		CombatCharacterVisuals visuals = CombatFactory.SetupCharacterVisuals(undeadGuard);
		ITargetedCombatAnimation pstAnimation = CombatAnimationFactory.CreateAttackAnimation();
		pstAnimation.SetOwnerVisuals(visuals);
		pstAnimation.SetAudioManager(SFXAudioManager.Instance);
		new PikemenEffect(undeadGuard, 2, pstAnimation, false);
		return undeadGuard;
	}
	public static CombatCharacter CreateAbomination() {
		CombatCharacter boss = new CombatCharacter( 7, 1, new RandomActionPicker(), null, false, "Abomination");
		// Hits every front-row enemy at once through AllTargetPicker, instead of one random
		// target.
		AllTargetPicker filter = new AllTargetPicker(new EnemyTargetFilter(new ITargetFilterRule[1] { new TargetFilterFrontRowRule() }));
		DamageTargetsAction attack = new DamageTargetsAction(boss.Strength, filter, EnemyCombatAnimationFactory.CreateWitchAttackAnimation(), new NoCostActionPurchaser(), boss, true, false, "Shoot", "Shoot");
		boss.AddAction(attack);
		CombatFactory.SetupCharacterVisuals(boss);
		return boss;
	}
	public static CombatCharacter CreateNecromancer() {
		CombatCharacter boss = new CombatCharacter( 5, 5, new RandomActionPicker(), null, true, "SkeletonMage");
		ITargetedCombatAnimation attackAnimation = EnemyCombatAnimationFactory.CreateAirElementalAttackAnimation();
		DamageTargetsAction attackAction = new DamageTargetsAction(boss.Strength, new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter()), attackAnimation, new NoCostActionPurchaser(), boss, true, false, "Ranged Attack", "Ranged Attack");
		new AllyStrengthIncreasingEffect(1, string.Empty, string.Empty).ApplyTrait(boss, null);
		boss.AddAction(attackAction);
		CombatFactory.SetupCharacterVisuals(boss);
		return boss;
	}
}
