/*
 * Builds the human enemy types used in combat, each as a new CombatCharacter driven by a
 * RandomActionPicker. Every method follows one sequence: construct the character with its two
 * numbers, flag and name, make target pickers from filters, wrap them in an action, add the
 * action, attach any passive effect, and set up visuals through CombatFactory. Most actions come
 * from CombatFactory.CreateAttack. The rest are built directly with their own animation and a
 * NoCostActionPurchaser. No state is kept between calls.
 */
using UnityEngine;

public class HumanEnemyCombatFactory {
	public HumanEnemyCombatFactory() {
	}

	/// <summary>
	/// This is the standard melee template, shared by Militia, Soldier, Pikemen, HolyKnight and
	/// both Lords: one random target from CombatFactory's basic enemy front-row filter, turned into
	/// an attack by CombatFactory.CreateAttack.
	/// </summary>
	public static CombatCharacter CreateBarbarian() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter barbarian = new CombatCharacter(10, 2, actionPicker, null, false, "Barbarian");
		ITargetPicker targetPicker = new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter());
		ICombatAction attackAction = CombatFactory.CreateAttack(barbarian, targetPicker);
		barbarian.AddAction(attackAction);

		CombatFactory.SetupCharacterVisuals(barbarian);
		return barbarian;
	}

	public static CombatCharacter CreateMilitia() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter militia = new CombatCharacter(1, 1, actionPicker, null, false, "Militia");
		ITargetPicker targetPicker = new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter());
		ICombatAction attackAction = CombatFactory.CreateAttack(militia, targetPicker);
		militia.AddAction(attackAction);

		CombatFactory.SetupCharacterVisuals(militia);
		return militia;
	}

	public static CombatCharacter CreateSoldier() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter soldier = new CombatCharacter(4, 2, actionPicker, null, false, "Soldier");
		ITargetPicker targetPicker = new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter());
		ICombatAction attackAction = CombatFactory.CreateAttack(soldier, targetPicker);
		soldier.AddAction(attackAction);

		CombatFactory.SetupCharacterVisuals(soldier);
		return soldier;
	}

	public static CombatCharacter CreateArcher() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter archer = new CombatCharacter(1, 3, actionPicker, null, true, "Archer");
		ITargetPicker targetPicker = new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter());
		ITargetedCombatAnimation combatAnimation = EnemyCombatAnimationFactory.CreateArrowAnimation();
		// The action is built directly because CombatFactory.CreateAttack takes only the character
		// and the picker, and the arrow animation from EnemyCombatAnimationFactory has to be
		// supplied. The damage argument is archer.Strength.
		ICombatAction attackAction = new DamageTargetsAction(archer.Strength, targetPicker, combatAnimation, 
		                                                     new NoCostActionPurchaser(), archer, true, false, "Ranged Attack", "Ranged Attack");
		archer.AddAction(attackAction);
		
		CombatFactory.SetupCharacterVisuals(archer);
		return archer;
	}

	public static CombatCharacter CreatePikemen() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter pikemen = new CombatCharacter(2, 1, actionPicker, null, false, "Pikemen");
		ITargetPicker targetPicker = new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter());
		ICombatAction attackAction = CombatFactory.CreateAttack(pikemen, targetPicker);
		pikemen.AddAction(attackAction);

		// The visuals returned here are needed by the effect's animation below, so
		// SetupCharacterVisuals runs before the effect is built instead of as the last step.
		CombatCharacterVisuals visuals = CombatFactory.SetupCharacterVisuals(pikemen);

		ITargetedCombatAnimation combatAnimation = CombatAnimationFactory.CreateAttackAnimation();
		combatAnimation.SetOwnerVisuals(visuals);
		combatAnimation.SetAudioManager(SFXAudioManager.Instance);
		// The PikemenEffect gets its own attack animation, separate from the one inside the attack
		// action, bound to the pikemen's visuals and the shared SFXAudioManager instance. The new
		// object is not stored; only its constructor receives the character.
		new PikemenEffect(pikemen, 2, combatAnimation, false);
		return pikemen;
	}

	public static CombatCharacter CreateMonk() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter monk = new CombatCharacter(3, 0, actionPicker, null, true, "Monk");

		// The shield goes to every ally through an AllTargetPicker whose AllyTargetFilter has an
		// empty rule array, so no extra rule narrows the allies. It passes 1 where the Air
		// Elemental's shield passes 3.
		ICombatAction shieldingAction = new BlockTargetsAction(EnemyCombatAnimationFactory.CreateMonkBuffAnimation(), 
		                                                       new AllTargetPicker(new AllyTargetFilter(new ITargetFilterRule[0])),
		                                                      new NoCostActionPurchaser(), monk, 1, true, false, "Holy Shield", "Holy Shield");
		monk.AddAction(shieldingAction);
		
		CombatFactory.SetupCharacterVisuals(monk);
		return monk;
	}

	public static CombatCharacter CreateCleric() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter cleric = new CombatCharacter(1, 0, actionPicker, null, true, "Cleric");

		// With TargetFilterInjuredRule in the filter, the heal can only land on an ally that
		// passes that rule.
		ITargetFilter injuredAlliesFilter = new AllyTargetFilter(new ITargetFilterRule[] { new TargetFilterInjuredRule() });

		ICombatAction healingAction = new HealTargetsAction(100, new RandomSingleTargetPicker(injuredAlliesFilter),
		                                                    CombatAnimationFactory.CreateHealAnimation(), new NoCostActionPurchaser(), 
		                                                    cleric, true, false, "Heal", "Heal");
		cleric.AddAction(healingAction);

		AllyStrengthIncreasingEffect eff = new AllyStrengthIncreasingEffect(1, string.Empty, string.Empty); // apply indirect passive buff to all allies
		eff.ApplyTrait(cleric, null);

		CombatFactory.SetupCharacterVisuals(cleric);
		return cleric;
	}

	public static CombatCharacter CreateScout() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter scout = new CombatCharacter(2, 2, actionPicker, null, false, "Scout");
		ITargetedCombatAnimation combatAnimation = CombatAnimationFactory.CreateAttackAnimation();
		// The Scout does not use the front-row filter. Its EnemyTargetFilter carries a
		// TargetFilterBackRowRule, and the action uses the plain attack animation from
		// CombatAnimationFactory.
		ITargetFilter targetFilter = new EnemyTargetFilter(new ITargetFilterRule[] { new TargetFilterBackRowRule() });
		ICombatAction attackAction = new DamageTargetsAction(scout.Strength, new RandomSingleTargetPicker(targetFilter), combatAnimation,
		                                                           new NoCostActionPurchaser(), scout, false, false, "Attack", "Attack");
		
		scout.AddAction(attackAction);

		CombatFactory.SetupCharacterVisuals(scout);
		return scout;
	}
	public static CombatCharacter CreateBerserker() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter berserker = new CombatCharacter(6, 1, actionPicker, null, false, "Berserker");
		// This is the standard attack, except that the picker is a RandomMultiTargetPicker built
		// with 4 and false. The Ranger and Paladin use the same picker type with 2 and 3.
		ITargetPicker targetPicker = new RandomMultiTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter(), 4, false);
		ICombatAction attackAction = CombatFactory.CreateAttack(berserker, targetPicker);
		berserker.AddAction(attackAction);
		
		CombatFactory.SetupCharacterVisuals(berserker);		
		return berserker;
	}
	public static CombatCharacter CreateHolyKnight() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter holyKnight = new CombatCharacter(12, 4, actionPicker, null, false, "HolyKnight");
		ITargetPicker targetPicker = new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter());
		ICombatAction attackAction = CombatFactory.CreateAttack(holyKnight, targetPicker);
		holyKnight.AddAction(attackAction);
		// HolyKnightEffect receives the character in its constructor and is not stored. It is
		// created after the attack is added and before the visuals.
		new HolyKnightEffect(holyKnight);

		CombatFactory.SetupCharacterVisuals(holyKnight);
		return holyKnight;
	}
	public static CombatCharacter CreateWizard() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter wizard = new CombatCharacter(3, 2, actionPicker, null, true, "Wizard");
		// An AllTargetPicker over a front-row-rule filter hands every enemy that passes the rule
		// to the action, not a single random one. MagicEnemyFactory's Witch is built the same way
		// with the same animation.
		ITargetFilter targetFilter = new EnemyTargetFilter(new ITargetFilterRule[] { new TargetFilterFrontRowRule() });
		AllTargetPicker targetPicker = new AllTargetPicker(targetFilter);
		ICombatAction attackAction = new DamageTargetsAction(wizard.Strength, targetPicker, EnemyCombatAnimationFactory.CreateWitchAttackAnimation(),
		                                                     new NoCostActionPurchaser(), wizard, true, false, "Shoot", "Shoot");
		wizard.AddAction(attackAction);

		CombatFactory.SetupCharacterVisuals(wizard);
		return wizard;
	}
	public static CombatCharacter CreateRanger() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter ranger = new CombatCharacter(7, 2, actionPicker, null, true, "Ranger");
		ITargetPicker targetPicker = new RandomMultiTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter(), 2, false);
		ICombatAction attackAction = new DamageTargetsAction(ranger.Strength, targetPicker, EnemyCombatAnimationFactory.CreateArrowAnimation(),
		                                                     new NoCostActionPurchaser(), ranger, true, false, "Shoot", "Shoot");
		ranger.AddAction(attackAction);
		// The Ranger repeats the Pikemen's second half: visuals first, then a separate attack
		// animation bound to them for a PikemenEffect with the same arguments as the Pikemen's.
		CombatCharacterVisuals visuals = CombatFactory.SetupCharacterVisuals(ranger);

		ITargetedCombatAnimation combatAnimation = CombatAnimationFactory.CreateAttackAnimation();
		combatAnimation.SetOwnerVisuals(visuals);
		combatAnimation.SetAudioManager(SFXAudioManager.Instance);
		new PikemenEffect(ranger, 2, combatAnimation, false);
		return ranger;
	}
	public static CombatCharacter CreateLord1() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter lord1 = new CombatCharacter(3, 2, actionPicker, null, false, "Lord1");
		// Lord1, Lord2, King and Paladin apply the same AllyStrengthIncreasingEffect as the
		// Cleric, with 1 and empty strings, before any action is added.
		AllyStrengthIncreasingEffect eff = new AllyStrengthIncreasingEffect(1, string.Empty, string.Empty);
		eff.ApplyTrait(lord1, null);

		ITargetPicker targetPicker = new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter());
		ICombatAction attackAction = CombatFactory.CreateAttack(lord1, targetPicker);
		lord1.AddAction(attackAction);

		CombatFactory.SetupCharacterVisuals(lord1);
		return lord1;
	}

	public static CombatCharacter CreateLord2() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter lord2 = new CombatCharacter(3, 4, actionPicker, null, false, "Lord2");
		AllyStrengthIncreasingEffect eff = new AllyStrengthIncreasingEffect(1, string.Empty, string.Empty);
		eff.ApplyTrait(lord2, null);

		ITargetPicker targetPicker = new RandomSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter());
		ICombatAction attackAction = CombatFactory.CreateAttack(lord2, targetPicker);
		lord2.AddAction(attackAction);

		CombatFactory.SetupCharacterVisuals(lord2);
		return lord2;
	}

	public static CombatCharacter CreateKing() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter king = new CombatCharacter(5, 0, actionPicker, null, true, "King");
		AllyStrengthIncreasingEffect eff = new AllyStrengthIncreasingEffect(1, string.Empty, string.Empty);
		eff.ApplyTrait(king, null);
		// The King's only action summons by the string "Soldier", the same text that CreateSoldier
		// passes as its name.
		ICombatAction summonAction = new SummonCreatureCombatAction("Soldier", CombatAnimationFactory.CreateSummonAnimation(),
		                                                            new NoCostActionPurchaser(), king, "Summon", "Summon");
		king.AddAction(summonAction);
		CombatFactory.SetupCharacterVisuals(king);
		return king;
	}
	public static CombatCharacter CreatePaladin() {
		IActionPicker actionPicker = new RandomActionPicker();
		CombatCharacter paladin = new CombatCharacter(15, 3, actionPicker, null, true, "Paladin");
		AllyStrengthIncreasingEffect eff = new AllyStrengthIncreasingEffect(1, string.Empty, string.Empty);
		eff.ApplyTrait(paladin, null);
		// The picker draws from the basic front-row filter, built with 3 and false, and feeds a
		// DamageTargetsAction that uses the explosive sparks animation.
		ITargetPicker aoeWide = new RandomMultiTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter(), 3, false);
		ICombatAction attackAction = new DamageTargetsAction(paladin.Strength, aoeWide, CombatAnimationFactory.CreateExplosiveSparksAnimation(),
		                                                    new NoCostActionPurchaser(), paladin, true, false, "Shoot", "Shoot");
		paladin.AddAction(attackAction);
		
		CombatFactory.SetupCharacterVisuals(paladin);
		return paladin;
	}
}
