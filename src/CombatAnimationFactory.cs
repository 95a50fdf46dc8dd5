using UnityEngine;

/// <summary>
/// Builds the combat animations of the sorcerer's spells and of the common attacks. Each one is a
/// new instance of the prefab Prefabs/CombatAnimations/[name], which carries the animation
/// component, and plays its sounds through the SFX manager.
/// </summary>
public class CombatAnimationFactory
{
	protected static ITargetedCombatAnimation CreateAnimation(string name)
	{
		GameObject go = Object.Instantiate(Resources.Load("Prefabs/CombatAnimations/" + name)) as GameObject;
		ITargetedCombatAnimation animation = go.GetComponent(typeof(ITargetedCombatAnimation)) as ITargetedCombatAnimation;
		animation.SetAudioManager(SFXAudioManager.Instance);
		return animation;
	}

	/// <summary>
	/// An AttackAnimation: AttackAction deals its damage on that animation's hit events.
	/// </summary>
	public static ITargetedCombatAnimation CreateAttackAnimation() { return CreateAnimation("Attack"); }
	public static ITargetedCombatAnimation CreateBashAnimation() { return CreateAnimation("Bash"); }

	// Projectiles: one per target, a whip, or one burst across all the targets.
	public static ITargetedCombatAnimation CreateMagicDartAnimation() { return CreateAnimation("MagicDart"); }
	public static ITargetedCombatAnimation CreateFireDartAnimation() { return CreateAnimation("FireDart"); }
	public static ITargetedCombatAnimation CreateFireSpearAnimation() { return CreateAnimation("FireSpear"); }
	public static ITargetedCombatAnimation CreateExplosiveSparksAnimation() { return CreateAnimation("ExplosiveSparks"); }
	public static ITargetedCombatAnimation CreateFireWhipAnimation() { return CreateAnimation("FireWhip"); }
	public static ITargetedCombatAnimation CreateFireBlastAnimation() { return CreateAnimation("FireBlast"); }

	// Effects that appear on each target.
	public static ITargetedCombatAnimation CreateIncinerateAnimation() { return CreateAnimation("Incinerate"); }
	public static ITargetedCombatAnimation CreateCurseAnimation() { return CreateAnimation("Curse"); }
	public static ITargetedCombatAnimation CreatePoisonAnimation() { return CreateAnimation("Poison"); }
	public static ITargetedCombatAnimation CreateSleepAnimation() { return CreateAnimation("Sleep"); }
	public static ITargetedCombatAnimation CreateAdrenalineAnimation() { return CreateAnimation("Adrenaline"); }
	public static ITargetedCombatAnimation CreateBlessAnimation() { return CreateAnimation("Bless"); }
	public static ITargetedCombatAnimation CreateChannelAnimation() { return CreateAnimation("Channel"); }
	public static ITargetedCombatAnimation CreateGrowthAnimation() { return CreateAnimation("Growth"); }
	public static ITargetedCombatAnimation CreateHealAnimation() { return CreateAnimation("Heal"); }
	public static ITargetedCombatAnimation CreateIceShieldAnimation() { return CreateAnimation("IceShield"); }
	public static ITargetedCombatAnimation CreateIceWallAnimation() { return CreateAnimation("IceWall"); }
	public static ITargetedCombatAnimation CreateImbueAnimation() { return CreateAnimation("Imbue"); }
	public static ITargetedCombatAnimation CreateSummonAnimation() { return CreateAnimation("Summon"); }
}
