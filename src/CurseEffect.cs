// Effect that increases damage received by the character by the curse amount
// lasts for the rest of the character's life, the opposite of ArmorEffect
public class CurseEffect
{
	private int _curse;

	public CurseEffect(CombatCharacter character, int curse)
	{
		_curse = curse;
		character.ModifyDamageEvent += ModifyDamage;
	}

	private void ModifyDamage(ref int damage)
	{
		damage += _curse;
	}
}
