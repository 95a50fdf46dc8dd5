/*
 * Builds the sorcerer's spells in two kinds: combat actions returned as ICombatAction and map
 * spells returned as IWorldSpell. Each method assembles a new action from a target or location
 * picker, a purchaser from ActionPurchaserFactory (sorcerer mana, shadow mana, souls or arcane) or
 * NoCostActionPurchaser, an animation, fixed numbers and the display names. Some spells hand their
 * effect to the action class as a static method or an anonymous delegate. The static fields supply
 * the mana, shadow and arcane objects those callbacks touch.
 */
using UnityEngine;

public class SorcererSpellFactory  {
	public static CombatTextDisplayFactory _combatTextDisplayFactory = new CombatTextDisplayFactory();
	/// <summary>
	/// _manaSystem and _shadowManaSource are read only inside GainManaFromChannelShadow, and
	/// _arcane only inside the Focus delegate, each when the spell runs rather than when it is
	/// built.
	/// </summary>
	public static SorcererManaSystem _manaSystem;
	public static ShadowManaSource _shadowManaSource;
	public static ArcaneManager _arcane;
	
	public static ICombatAction CreateMagicDart (CombatCharacter character, ISorcererManaSystem manaSystem)
	{
		// Magic Dart pairs BurnEssenceAction with NoCostActionPurchaser, so it is built without a
		// resource cost; compared with Burn Essence below, the leading value is 2 instead of 1 and
		// the value after the mana system is 1 instead of 5.
		BurnEssenceAction ret = new BurnEssenceAction (2, CombatFactory.CreateInputSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter ()), 
				CombatAnimationFactory.CreateMagicDartAnimation (), 
				new NoCostActionPurchaser(),
				character,
				manaSystem,
				1,
				"Magic Dart", 
		"Magic Dart");
		// SetRequiresFocus is called after construction on some actions only (for example Magic
		// Dart, Burn Essence, Fire Blast, Heal, the walls, Bash and both channel spells); Fire
		// Spear, Fire Whip, Incinerate and Fire Dart do not call it.
		ret.SetRequiresFocus ();
		return ret;
	}
	public static ICombatAction CreateBurnEssence (CombatCharacter owner, ISorcererManaSystem manaSystem)
	{
		ITargetedCombatAnimation anim = CombatAnimationFactory.CreateAttackAnimation ();
		// Sorcerer-mana amounts are given by position in three slots, here 1 in the first. The
		// trailing flag is false for every combat action in this class and true only for some map
		// spells: the summons, Summon Fire Imp and Mend.
		IActionPurchaser actionPurchaser = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (1, 0, 0, false);
		BurnEssenceAction ret = new BurnEssenceAction (1, CombatFactory.CreateInputSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter ()),
				anim, 
				actionPurchaser,
				owner,
				manaSystem,
				5,
				"Burn Essence", 
				"Burn Essence");
		ret.SetRequiresFocus ();
		return ret;
	}
	public static ICombatAction CreateFireSpear (CombatCharacter owner)
	{
		IActionPurchaser actionPurchaser = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (2, 0, 0, false);
		// Fire Spear passes 4 as its leading value for 2 in the first mana slot, with the
		// single-target picker restricted to the enemy front row.
		ICombatAction ret =new DamageTargetsAction(4,
			CombatFactory.CreateInputSingleTargetPicker(CombatFactory.CreateBasicEnemyFrontRowTargetFilter()),
			CombatAnimationFactory.CreateFireSpearAnimation(),
			actionPurchaser,
			owner,
			true,
			true,
			"Fire Spear",
			"Fire Spear");
		return ret;
	}
	
	public static ICombatAction CreateFireWhip (CombatCharacter owner)
	{
		IActionPurchaser actionPurchaser = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (3, 0, 0, false);
		// Unlike the spear, this picker uses a plain EnemyTargetFilter with no front-row rule, so
		// any enemy the filter admits can be chosen.
		ITargetPicker targetPicker = CombatFactory.CreateInputSingleTargetPicker (new EnemyTargetFilter());
		
		ICombatAction ret = new DamageTargetsAction (3,
			targetPicker,
			CombatAnimationFactory.CreateFireWhipAnimation (),
			actionPurchaser,
			owner,
			true,
			true,
			"Fire Whip",
			"Fire Whip");
		return ret;
	}
	public static ICombatAction CreateFireBlast (CombatCharacter owner)
	{
		IActionPurchaser actionPuchaser = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (5, 0, 0, false);
		// AllTargetPicker takes every target the filter admits, here enemies narrowed by
		// TargetFilterFrontRowRule. The second flag is false here, while Fire Spear, Fire Whip and
		// Incinerate pass true.
		ITargetPicker targetPicker = new AllTargetPicker (new EnemyTargetFilter (new TargetFilterFrontRowRule ()));
		
		DamageTargetsAction ret = new DamageTargetsAction (3,
			targetPicker,
			CombatAnimationFactory.CreateFireBlastAnimation (),
			actionPuchaser,
			owner,
			true,
			false,
			"Fire Blast",
			"Fire Blast");
		ret.SetRequiresFocus ();
		return ret;
	}
	public static ICombatAction CreateIncinerate (CombatCharacter owner)
	{
		ITargetedCombatAnimation incinerate = 
					CombatAnimationFactory.CreateIncinerateAnimation();
		IActionPurchaser incinerateActionPurchaser = 
					ActionPurchaserFactory.CreatePurchaserFromSorcererMana (7, 0, 0, false);

		// Same single-target front-row damage setup as Fire Spear, scaled to a leading value of 20
		// for 7 in the first mana slot.
		ICombatAction ret = new DamageTargetsAction (20,
			CombatFactory.CreateInputSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter ()),
			incinerate,
			incinerateActionPurchaser,
			owner,
			true,
			true,
			"Incinerate",
			"Incinerate");
		return ret;		
	}
	

	public static ICombatAction CreateAdrenaline (CombatCharacter sorcerer)
	{
		IActionPurchaser adrenalineAction = 
			ActionPurchaserFactory.CreatePurchaserFromSorcererMana (0, 0, 2, false);
		// The ally filter is narrowed by a TargetFilterSpecifiedCharacterRule built from the
		// caster, so the picker's candidates are limited by that rule to the sorcerer passed in.
		InputSingleTargetPicker adrenalinePicker = CombatFactory.CreateInputSingleTargetPicker (new AllyTargetFilter (new TargetFilterSpecifiedCharacterRule (sorcerer)));
		ICombatAction adrenaline = new AdrenalineAction (adrenalinePicker, CombatAnimationFactory.CreateAdrenalineAnimation (), adrenalineAction, sorcerer, true, true,"Adrenaline","Adrenaline");
		return adrenaline;		
	}
	
	public static ICombatAction CreateIceShield (CombatCharacter owner)
	{
		IActionPurchaser purchaser = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (0, 0, 2, false);
		// SelfTargetPicker fixes the target to the owner. The integer after the owner (3 here) is
		// the value that Magic Armor, Ice Wall and Ice Armor vary.
		ICombatAction ret = new BlockTargetsAction (CombatAnimationFactory.CreateIceShieldAnimation (),			
			new SelfTargetPicker (owner),
			purchaser,
			owner,
			3,
			true,
			true,
			"Ice Shield",
			"Ice Shield");
		return ret;
	}

	public static ICombatAction CreateMagicArmor (CombatCharacter owner)
	{
		// Goes through the mana purchaser with all three slots at 0 rather than
		// NoCostActionPurchaser, and reuses the Ice Shield animation with value 2.
		IActionPurchaser purchaser = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (0, 0, 0, false);
		ICombatAction ret = new BlockTargetsAction (CombatAnimationFactory.CreateIceShieldAnimation (),			
			new SelfTargetPicker (owner),
			purchaser,
			owner,
			2,
			true,
			true,
			"Magic Armor",
			"Magic Armor");
		ret.SetRequiresFocus ();
		return ret;
	}
	public static ICombatAction CreateIceWall (CombatCharacter owner)
	{
		IActionPurchaser purchaser = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (0, 0, 7, false);
		// AllTargetPicker over AllyTargetFilter applies the block to every ally at once. The cost
		// is 7 in the third slot, against 4 for the single-ally Ice Armor.
		AllTargetPicker allyTargets = new AllTargetPicker (new AllyTargetFilter ());
		BlockTargetsAction ret = new BlockTargetsAction (CombatAnimationFactory.CreateIceWallAnimation (),			
			allyTargets,
			purchaser,
			owner,
			3,
			true,
			true,
			"Ice Wall",
			"Ice Wall");
		ret.SetRequiresFocus ();
		return ret;
	}

	public static ICombatAction CreateIceArmor (CombatCharacter owner)
	{
		// Lets any one ally be picked and passes 4, the largest value among the single-target
		// block spells (Ice Shield 3, Magic Armor 2).
		ITargetPicker allyPicker = CombatFactory.CreateInputSingleTargetPicker (new AllyTargetFilter ());;
		IActionPurchaser purchaser = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (0, 0, 4, false);
		ICombatAction ret = new BlockTargetsAction (CombatAnimationFactory.CreateIceShieldAnimation (),			
			allyPicker,
			purchaser,
			owner,
			4,
			true,
			true,
			"Ice Armor",
			"Ice Armor");
		return ret;
		
	}

	
	public static IWorldSpell CreateSummonKeelut (CombatFormation formation, PlayerCharacter mapCharacter)
	{
		// The summon map spells differ only in the second-slot cost (2, 6, 10, 7, 5 for Keelut,
		// Tariaksuq, Kigatilik, Atshen, Akhlut) and the creature string given to
		// SummonCreatureWorldSpell with the formation.
		IActionPurchaser purchaser = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (0, 2, 0, true);
		return new SummonCreatureWorldSpell("Summon Keelut", "Keelut", formation, purchaser, mapCharacter);
	}
	public static IWorldSpell CreateSummonTariaksuq (CombatFormation formation, PlayerCharacter mapCharacter)
	{
		IActionPurchaser purchaser = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (0, 6, 0, true);
		return new SummonCreatureWorldSpell("Summon Tariaksuq", "Tariaksuq", formation, purchaser, mapCharacter);
	}
	public static IWorldSpell CreateSummonKigatilik (CombatFormation formation, PlayerCharacter mapCharacter)
	{
		IActionPurchaser purchaser = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (0, 10, 0, true);
		return new SummonCreatureWorldSpell("Summon Kigatilik", "Kigatilik", formation, purchaser, mapCharacter);
	}
	public static IWorldSpell CreateSummonAtshen (CombatFormation formation, PlayerCharacter mapCharacter)
	{
		IActionPurchaser purchaser = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (0, 7, 0, true);
		return new SummonCreatureWorldSpell("Summon Atshen", "Atshen", formation, purchaser, mapCharacter);
	}
	    public static IWorldSpell CreateSummonAkhlut (CombatFormation formation, PlayerCharacter mapCharacter)
    {
        IActionPurchaser purchaser = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (0, 5, 0, true);
        return new SummonCreatureWorldSpell("Summon Akhlut", "Akhlut", formation, purchaser, mapCharacter);
    }



	public static ICombatAction CreateGrowth (CombatCharacter owner)
	{
		ITargetPicker picker = CombatFactory.CreateInputSingleTargetPicker (new AllyTargetFilter ());
		IActionPurchaser actionCost = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (0, 1, 0, false);
		// ApplyGrowthEffect is passed as a method group, so the same static method serves every
		// Growth action built here.
		ICombatAction ret = new ApplyEffectToTargetsAction (ApplyGrowthEffect, picker, CombatAnimationFactory.CreateGrowthAnimation (), actionCost, owner, true, true, "Growth", "Growth");
		return ret;		
		
	}

	static void ApplyGrowthEffect (CombatCharacter character)
	{
		// The new GrowthEffect is not stored, so whatever it does to the character comes from its
		// constructor; removing this line as an unused allocation would remove the spell's effect.
		new GrowthEffect (character, 2, 2, 2);	
	}
	
	public static ICombatAction CreateSleep (CombatCharacter owner)
	{
		// Sleep targets any enemy for 5 in the third slot; its inline delegate follows the same
		// discarded-instance pattern as ApplyGrowthEffect, as do Curse, Poison, Bless and
		// Disappear.
		ITargetPicker picker = CombatFactory.CreateInputSingleTargetPicker (new EnemyTargetFilter ());
		IActionPurchaser actionCost = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (0, 0, 5, false);
		ICombatAction ret = new ApplyEffectToTargetsAction (delegate(CombatCharacter character) {
			new SleepEffect (character);
		}, picker, CombatAnimationFactory.CreateSleepAnimation (), actionCost, owner, true, true, "Sleep", "Sleep");
		return ret;				
	}

	public static ICombatAction CreateHeal (CombatCharacter owner)
	{
		ITargetPicker picker = CombatFactory.CreateInputSingleTargetPicker (new AllyTargetFilter ());
		IActionPurchaser actionCost = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (0, 5, 0, false);
		// HealTargetsAction takes 5 as its leading value, for 5 in the second mana slot.
		ICombatAction ret = new HealTargetsAction (5, picker, CombatAnimationFactory.CreateHealAnimation (), actionCost, owner, true, true, "Heal", "Heal");
		ret.SetRequiresFocus ();
		return ret;				
	}
    public static IWorldSpell CreateStepSpell(PlayerCharacter pc, WorldMap map)
    {
        IWorldScriptLocationPicker picker 
            = new InputLocationPicker (new DistanceFromPlayerCharacterSpotFilter (5, map.GetWidth (), map.GetHeight ()), pc, map);  
        IActionPurchaser actionCost
            = ActionPurchaserFactory.CreatePurchaserFromSorcererMana(0, 0, 1, false);
        return new StepSpell ("Step", actionCost, pc, picker, WorldSpellAnimationFactory.CreateStepAnimation ());
    }

	public static IWorldSpell CreateRoots(PlayerCharacter pc, WorldMap map)
	{
		IWorldScriptLocationPicker picker    
		    = new InputLocationPicker (new SpotsContainingMapCharacters(5, map.GetWidth (), map.GetHeight ()), pc, map);
		IActionPurchaser actionCost
		    = ActionPurchaserFactory.CreatePurchaserFromSorcererMana(0, 1, 0, false);
		return new StopCharacterFromMoving ("Roots", actionCost, pc, 10, picker, WorldSpellAnimationFactory.CreateRootsAnimation());
	}

	public static IWorldSpell CreateSummonFireImp(PlayerCharacter pc, WorldMap map)
	{
		IWorldScriptLocationPicker picker    
		    = new InputLocationPicker (new SpotsWithNoOccupants(1, map.GetWidth (), map.GetHeight ()), pc, map);
		IActionPurchaser actionCost
		    = ActionPurchaserFactory.CreatePurchaserFromSorcererMana(1, 0, 0, true);
		return new SummonFireImpsSpell ("Summon Fire Imp", actionCost, pc, picker, WorldSpellAnimationFactory.CreateFireImpAnimation());
	}

	public static IWorldSpell CreateConsumeSouls (CombatCharacter owner, PlayerCharacter pc)
	{
		// Consume Souls, Mend and Cleanse all build HealCombatCharacter with the Mend animation.
		// They differ in resource (5 souls, 7 in the second mana slot, 15 arcane) and in amount
		// (5, 12, 12).
		IActionPurchaser actionCost = ActionPurchaserFactory.CreatePurchaserFromSouls (5);
		return new HealCombatCharacter ("Consume Souls", actionCost, 5, owner, WorldSpellAnimationFactory.CreateMendAnimation (), pc);
	}
	public static IWorldSpell CreateMend (CombatCharacter owner, PlayerCharacter pc)
	{
		IActionPurchaser actionCost = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (0, 7, 0, true);
		return new HealCombatCharacter ("Mend", actionCost, 12, owner, WorldSpellAnimationFactory.CreateMendAnimation (), pc);
	}
	public static ICombatAction CreateImbue (CombatCharacter owner)
	{
		ITargetPicker picker = CombatFactory.CreateInputSingleTargetPicker (new AllyTargetFilter ());
		IActionPurchaser actionCost = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (2, 0, 0, false);
		ICombatAction ret = new ApplyEffectToTargetsAction (ImbueTarget, picker, CombatAnimationFactory.CreateImbueAnimation (), actionCost, owner, true, true, "Imbue", "Imbue");
		return ret;				
	}
	static void ImbueTarget (CombatCharacter target)
	{
		// A fresh attack animation is made on each call and bound to the target's own visuals
		// before PikemenEffect receives it, so each imbued ally gets its own animation instance.
		ITargetedCombatAnimation anim = CombatAnimationFactory.CreateAttackAnimation ();
		anim.SetOwnerVisuals (target.Visuals);
		new PikemenEffect (target, 4, anim, true);
	}
	public static ICombatAction CreateBash (CombatCharacter character, SoulEater soulEater)
	{
		// Bash costs nothing and passes no leading number; DamageBasedOnSoulsAction receives the
		// SoulEater instead, and both flags are false.
		DamageBasedOnSoulsAction ret = new DamageBasedOnSoulsAction(CombatFactory.CreateInputSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter()),
			CombatAnimationFactory.CreateBashAnimation(),
			new NoCostActionPurchaser(),
			character,
			false,
			false,
			"Bash",
			"Bash",
			soulEater);
		ret.SetRequiresFocus();
		return ret;
	}
	public static ICombatAction CreateCurse (CombatCharacter owner)
	{		
		ITargetPicker picker = CombatFactory.CreateInputSingleTargetPicker (new EnemyTargetFilter ());
		IActionPurchaser actionCost = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (1, 0, 0, false);
		ICombatAction ret = new ApplyEffectToTargetsAction (delegate(CombatCharacter character) {
			new CurseEffect (character, 1);
		}, picker, CombatAnimationFactory.CreateCurseAnimation (), actionCost, owner, true, true, "Curse", "Curse");
		return ret;						

	}
	public static ICombatAction CreatePoison (CombatCharacter owner)
	{
		ITargetPicker picker = CombatFactory.CreateInputSingleTargetPicker (new EnemyTargetFilter ());
		IActionPurchaser actionCost = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (0, 0, 4, false);
		ICombatAction ret = new ApplyEffectToTargetsAction (delegate(CombatCharacter character) {
			// StrengthEffect gets -3 and 2 here, while Bless and Disappear build ArmorEffect with
			// 2 and 5 as the first number and 1 as the second.
			new StrengthEffect (character, -3, 2);
		}, picker, CombatAnimationFactory.CreatePoisonAnimation (), actionCost, owner, true, true, "Poison", "Poison");
		return ret;						

	}
	public static ICombatAction CreateBless (CombatCharacter owner)
	{
		ITargetPicker picker = CombatFactory.CreateInputSingleTargetPicker (new AllyTargetFilter ());
		IActionPurchaser actionCost = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (0, 0, 3, false);
		ICombatAction ret = new ApplyEffectToTargetsAction (delegate(CombatCharacter character) {
			new ArmorEffect (character, 2, 1);
		}, picker, CombatAnimationFactory.CreateBlessAnimation (), actionCost, owner, true, true, "Bless", "Bless");
		return ret;						
	}

	public static ICombatAction CreateExplosiveSparks (CombatCharacter character)
	{
		// RandomMultiTargetPicker gets the unrestricted enemy filter and a count of 3, so targets
		// can come from any row and are chosen by the picker rather than by an input picker.
		RandomMultiTargetPicker targetPicker = new RandomMultiTargetPicker (new EnemyTargetFilter (), 3, true);
		IActionPurchaser actionPurchaser = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (5, 0, 0, false);
		ICombatAction ret = new DamageTargetsAction (3, targetPicker, CombatAnimationFactory.CreateExplosiveSparksAnimation (), actionPurchaser, character, true, false, "Explosive Sparks", "Explosive Sparks");
		return ret;
	}
	
	public static ICombatAction CreateChannelShadow (CombatCharacter owner)
	{
		IActionPurchaser actionCost = ActionPurchaserFactory.CreatePurchaserFromSouls (1);
		// PerformGenericAction receives GainManaFromChannelShadow as a parameterless callback, so
		// the target from SelfTargetPicker is not passed to it; the cost is one soul.
		ICombatAction ret = new PerformGenericAction (GainManaFromChannelShadow, new SelfTargetPicker (owner), CombatAnimationFactory.CreateChannelAnimation (), actionCost, owner, true, false, "Channel Fear", "Channel Fear");
		ret.SetRequiresFocus ();
		return ret;
	}

	static void GainManaFromChannelShadow ()
	{
		// Each run calls GainMana(1) on the shadow source, then makes two separate GenerateMana
		// calls on the sorcerer system. Both static fields must be assigned by then, or these
		// calls throw a NullReferenceException.
		_shadowManaSource.GainMana (1);
		_manaSystem.GenerateMana(Vector2.zero);
		_manaSystem.GenerateMana(Vector2.zero);
	}

	public static ICombatAction CreateDisappear (CombatCharacter owner)
	{
		ITargetPicker picker = new SelfTargetPicker (owner);
		// Paid in shadow mana (5); the flag after the amount is false here and in Summon Trap and
		// Summon Darkness.
		IActionPurchaser actionCost = ActionPurchaserFactory.CreatePurchaserFromShadowMana (5, false);
		ICombatAction ret = new ApplyEffectToTargetsAction (delegate(CombatCharacter character) {
			new ArmorEffect (character, 5, 1);
		}, picker, CombatAnimationFactory.CreateBlessAnimation (), actionCost, owner, true, true, "Disappear", "Disappear");
		return ret;						

	}
	
	public static ICombatAction CreateSummonTrap (CombatCharacter owner)
	{
		IActionPurchaser purchaser = ActionPurchaserFactory.CreatePurchaserFromShadowMana (2, false);
		// "Trap" is the creature identifier, while "Summon Shadow" is passed as both names.
		SummonCreatureCombatAction ret = new SummonCreatureCombatAction ("Trap", CombatAnimationFactory.CreateSummonAnimation (), purchaser, owner, "Summon Shadow", "Summon Shadow");
		return ret;
		
	}
	
	public static ICombatAction CreateSummonDarkness (CombatCharacter owner)
	{
		IActionPurchaser purchaser = ActionPurchaserFactory.CreatePurchaserFromShadowMana (3, false);
		SummonCreatureCombatAction ret = new SummonCreatureCombatAction ("Darkness", CombatAnimationFactory.CreateSummonAnimation (), purchaser, owner, "Summon Darkness", "Summon Darkness");
		// The handler runs whenever SummonedUnitEvent fires and reads owner.Formation at that
		// moment, not when the action is built; each created action holds its own subscription
		// capturing its owner.
		ret.SummonedUnitEvent += delegate(CombatCharacter cc) {
			new DarknessEffect (cc, owner.Formation, new MockCombatAnimation ());
		};
		return ret;
	}
	
	public static IWorldSpell CreateCleanse (CombatCharacter owner, PlayerCharacter pc)
	{
		IActionPurchaser actionCost = ActionPurchaserFactory.CreatePurchaserFromArcane (15);
		return new HealCombatCharacter ("Cleanse", actionCost, 12, owner, WorldSpellAnimationFactory.CreateMendAnimation (), pc);
	}
	
	public static ICombatAction CreateFocus (CombatCharacter owner)
	{
		IActionPurchaser purchaser = ActionPurchaserFactory.CreatePurchaserFromSouls(1);
		ICombatAction ret = new PerformGenericAction(delegate {
			// One soul yields 2 arcane. Two casts (4 arcane) cover one Arcane Spear with 1 left
			// over, and four casts cover Arcane Wall's 8.
			_arcane.GainArcane(2);
		}, new SelfTargetPicker (owner), CombatAnimationFactory.CreateChannelAnimation(), purchaser, owner, true, false, "Channel Energy", "Channel Energy");
		ret.SetRequiresFocus();
		return ret;
	}
	
	public static ICombatAction CreateArcaneSpear (CombatCharacter owner)
	{
		IActionPurchaser purchaser = ActionPurchaserFactory.CreatePurchaserFromArcane(3);
		// Repeats the front-row single-target damage setup with leading value 2 and the Magic Dart
		// animation, paid with 3 arcane.
		ICombatAction ret = new DamageTargetsAction(2,
		                                            CombatFactory.CreateInputSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter()), CombatAnimationFactory.CreateMagicDartAnimation (), purchaser, owner, true, true, "Arcane Spear", "Arcane Spear");
		ret.SetRequiresFocus();
		return ret;
	}
	
	public static ICombatAction CreateArcaneWall(CombatCharacter owner)
	{
		IActionPurchaser purchaser = ActionPurchaserFactory.CreatePurchaserFromArcane(8);
		AllTargetPicker allyTargets = new AllTargetPicker (new AllyTargetFilter ());
		// Mirrors Ice Wall's all-ally block but passes 2 instead of 3 and is paid with arcane.
		BlockTargetsAction ret = new BlockTargetsAction (CombatAnimationFactory.CreateIceWallAnimation (),			
		                                                 allyTargets,
		                                                 purchaser,
		                                                 owner,
		                                                 2,
		                                                 true,
		                                                 true,
		                                                 "Arcane Wall",
		                                                 "Arcane Wall");
		ret.SetRequiresFocus ();
		return ret;
	}
	
	public static IWorldSpell CreateSummonAirElemental (CombatFormation formation, PlayerCharacter mapCharacter)
	{
		IActionPurchaser purchaser = ActionPurchaserFactory.CreatePurchaserFromArcane (12);
		// The only summon map spell paid in arcane (12); the creature string has no space, unlike
		// the display name.
		return new SummonCreatureWorldSpell("Summon Air Elemental", "AirElemental", formation, purchaser, mapCharacter);
	}
	
	public static ICombatAction CreateFireDart (CombatCharacter owner)
	{
		IActionPurchaser actionPurchaser = ActionPurchaserFactory.CreatePurchaserFromSorcererMana (1, 0, 0, false);
		// Fire Dart matches Magic Dart's leading 2 but uses DamageTargetsAction. It costs 1 in the
		// first mana slot, passes false as its second flag and does not call SetRequiresFocus.
		ICombatAction ret = new DamageTargetsAction (2,
			CombatFactory.CreateInputSingleTargetPicker (CombatFactory.CreateBasicEnemyFrontRowTargetFilter ()),
			CombatAnimationFactory.CreateFireDartAnimation (),
			actionPurchaser,
			owner,
			true,
			false,
			"Fire Dart",
			"Fire Dart");
		return ret;
		
	}
	
	
	
}
