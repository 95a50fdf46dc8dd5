/// <summary>
/// Whole-combat display: opened by BeginCombat and closed asynchronously with a callback; it seats
/// each character as attacker or defender by row, shows a state string and is told of deaths on
/// either side.
/// </summary>
public interface ICombatVisuals
{
	void BeginCombat();
	void CloseCombat(CombatVisualsSpace.ClosingFinishedDelegate callback);

	void SetupAsAttacker(CombatCharacterVisuals character, bool inBackRow);
	void SetupAsDefender(CombatCharacterVisuals character, bool inBackRow);
	
	void SetCombatState(string combatState);
	
	void AttackerDied(CombatCharacterVisuals character, bool inBackRow);
	void DefenderDied(CombatCharacterVisuals character, bool inBackRow);
}
