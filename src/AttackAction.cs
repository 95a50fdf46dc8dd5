/*
 * An attack whose damage is driven by the attack animation's events rather than by PerformAction.
 * Each particle-shown event damages the next target in order. The hit event tells every target it
 * was attacked, then unsubscribes both handlers, so particles shown after the hit deal no more
 * damage.
 */
using UnityEngine;
using System.Collections.Generic;
using CombatActionSpace;

public class AttackAction : DamageTargetsAction
{
    private CombatCharacter _owner = null;
	private AttackAnimation _animation;
    private int _targetIndex = 0;
	
	public AttackAction(int strength, ITargetPicker targetPicker, ITargetedCombatAnimation combatAnimation, IActionPurchaser actionPurchaser, CombatCharacter owner)
		: base(strength, targetPicker, combatAnimation, actionPurchaser, owner, false, false, "Attack", "Attack")
	{
		// Execute needs an AttackAnimation here, because with any other animation type the as-cast
		// gives null.
		_animation = combatAnimation as AttackAnimation;
        _owner = owner;
	}

    public override void Execute(List<CombatCharacter> allies, List<CombatCharacter> enemies, FinishedExecuting callback)
    {
        base.Execute(allies, enemies, callback);

        // Reset on each Execute so a reused action starts damaging from the first target again.
        _targetIndex = 0;
		_animation.OnHitEvent += AnimationHit;
        _animation.OnParticlesShown += PerformIndexedDamage;
    }

	protected override void CheckAttack()
	{
		// We know from the visual side if the attack hits, so do not need to recheck
	}

	protected override void PerformAction(PerformActionCallback callback)
	{
		// No damage is dealt here, because it comes through PerformIndexedDamage.
		callback();
	}

    private void PerformIndexedDamage()
    {
        if (_targetIndex >= Targets.Count)
            return;

        CombatCharacter character = Targets[_targetIndex];

        character.Damage(Damage);

        _targetIndex++;
    }

	private void AnimationHit()
	{
        foreach (CombatCharacter target in Targets)
        {
            target.Attacked(_owner, _combatAnimation);
        }

        _animation.OnHitEvent -= AnimationHit;
        _animation.OnParticlesShown -= PerformIndexedDamage;
	}
}
