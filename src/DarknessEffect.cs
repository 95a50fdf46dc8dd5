// Effect of a darkness creature: at the start of each of its turns it shrouds every character of
// the caster's formation, each gaining block
// ends with the creature, since the dead and the departed get no turns
public class DarknessEffect
{
	private const int kBlock = 1;

	private CombatFormation _formation;
	private ICombatAnimation _animation;

	public DarknessEffect(CombatCharacter character, CombatFormation formation, ICombatAnimation animation)
	{
		_formation = formation;
		_animation = animation;
		character.BeginTurnEvent += BeginTurn;
	}

	private void BeginTurn()
	{
		_animation.BeginAnimation(Shroud);
	}

	private void Shroud()
	{
		foreach (CombatCharacter character in _formation.Characters)
		{
			character.AddBlock(kBlock);
		}
	}
}
