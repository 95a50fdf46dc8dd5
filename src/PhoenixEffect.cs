// Effect that lets the phoenix rise from its ashes once: the first blow that would kill it
// brings it back instead, with the given max HP and strength (same order as the CombatCharacter
// constructor)
public class PhoenixEffect
{
	private int _rebornMaxHP;
	private int _rebornStrength;

	private CombatCharacter _character;

	public PhoenixEffect(CombatCharacter character, int rebornMaxHP, int rebornStrength)
	{
		character.ModifyDamageEvent += ModifyDamage;
		_character = character;
		_rebornMaxHP = rebornMaxHP;
		_rebornStrength = rebornStrength;
	}

	/// <summary>
	/// The killing blow is caught before it lands (block would absorb part of it first), so the
	/// phoenix never dies here and its visuals and animations stay in play; the second death is final.
	/// </summary>
	private void ModifyDamage(ref int damage)
	{
		if (damage - _character.Block < _character.HP)
		{
			return;
		}
		damage = 0;
		_character.ModifyDamageEvent -= ModifyDamage;
		_character.UpdateMaxHP(_rebornMaxHP);
		_character.Heal(_rebornMaxHP);
		_character.Strength = _rebornStrength;
	}
}
