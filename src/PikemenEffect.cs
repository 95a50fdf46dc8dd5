using System.Collections.Generic;

// Effect that counters melee attacks: whoever attacks the character in melee takes damage back,
// shown by the character's own animation aimed at the attacker
// a temporary counter (a spell such as Imbue) ends when the character's next turn begins
public class PikemenEffect
{
	// time from the start of the counter animation until its blow lands
	private const float kCounterTime = 1.2f;

	private int _damage;
	private ITargetedCombatAnimation _animation;

	private CombatCharacter _character;

	public PikemenEffect(CombatCharacter character, int damage, ITargetedCombatAnimation animation, bool untilNextTurn)
	{
		character.AttackedEvent += Attacked;
		_character = character;
		_damage = damage;
		_animation = animation;

		if (untilNextTurn)
		{
			character.BeginTurnEvent += Expire;
		}
	}

	/// <summary>
	/// A character already killed by the blow does not counter.
	/// </summary>
	protected virtual void Attacked(CombatCharacter attacker, ITargetedCombatAnimation attackAnimation)
	{
		if (_character.IsDead)
		{
			return;
		}
		Counter(attacker);
	}

	/// <summary>
	/// The damage is timed apart from the animation: an animation is destroyed with its owner's
	/// visuals, and it lands after the attacker's own animation has finished, so an attacker killed
	/// by it is not killed in the middle of its action.
	/// </summary>
	protected void Counter(CombatCharacter attacker)
	{
		_animation.PrepareAnimation(new List<CombatCharacter> { attacker });
		_animation.BeginAnimation(() => {});
		Delayer.DelayAction(() => attacker.Damage(_damage), kCounterTime);
	}

	protected void Expire()
	{
		_character.AttackedEvent -= Attacked;
		_character.BeginTurnEvent -= Expire;
	}
}
