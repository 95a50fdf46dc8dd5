// Effect that springs a trap on the first melee attacker, who takes the trap's damage
// the trap springs even when the blow destroys it, and only once
public class TrapEffect : PikemenEffect
{
	public TrapEffect(CombatCharacter character, int damage, ITargetedCombatAnimation animation)
		: base(character, damage, animation, false)
	{
	}

	protected override void Attacked(CombatCharacter attacker, ITargetedCombatAnimation attackAnimation)
	{
		Expire();
		Counter(attacker);
	}
}
