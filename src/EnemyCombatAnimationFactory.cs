/// <summary>
/// Builds the combat animations of enemy and ally units, from the same prefab folder as
/// CombatAnimationFactory.
/// </summary>
public class EnemyCombatAnimationFactory : CombatAnimationFactory
{
	public static ITargetedCombatAnimation CreateArrowAnimation() { return CreateAnimation("Arrow"); }
	public static ITargetedCombatAnimation CreateWitchAttackAnimation() { return CreateAnimation("WitchAttack"); }
	public static ITargetedCombatAnimation CreateWarlockAttackAnimation() { return CreateAnimation("WarlockAttack"); }
	public static ITargetedCombatAnimation CreateAirElementalAttackAnimation() { return CreateAnimation("AirElementalAttack"); }
	public static ITargetedCombatAnimation CreateFloatingEyeAttackAnimation() { return CreateAnimation("FloatingEyeAttack"); }
	public static ITargetedCombatAnimation CreateMonkBuffAnimation() { return CreateAnimation("MonkBuff"); }
	/// <summary>
	/// The Atshen heals from each hit, so its bolt flies from the target back to it.
	/// </summary>
	public static ITargetedCombatAnimation CreateAtshenAttackAnimation() { return CreateAnimation("AtshenAttack"); }
}
