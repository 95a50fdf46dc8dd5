// Effect of a shadow creature: it lasts for one fight only and leaves the army when the fight ends
public class ShadowEffect
{
	private CombatCharacter _character;
	private CombatFormation _formation;

	public ShadowEffect(CombatCharacter character)
	{
		_character = character;
		character.AddedToFormationEvent += AddedToFormation;
	}

	private void AddedToFormation(CombatFormation formation)
	{
		_formation = formation;
		formation.CombatEndedEvent += CombatEnded;
	}

	/// <summary>
	/// A shadow killed in the fight is already taken off the field with the other dead.
	/// </summary>
	private void CombatEnded()
	{
		_formation.CombatEndedEvent -= CombatEnded;
		if (!_character.IsDead)
		{
			_formation.RemoveCharacter(_character);
			_character.Remove();
		}
	}
}
