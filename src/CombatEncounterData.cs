/*
 * Holds encounter settings set in the Inspector. CreateFormation builds a new formation with one
 * combat character for each entry in _combatants, in array order.
 */
using UnityEngine;
//For setting the encounter datas
public class CombatEncounterData : MonoBehaviour {
    public enum EncounterDifficulty { None, Low, Medium, High, Extreme, Insane}

    public EncounterDifficulty _difficulty;
    public CombatFactory.CombatCharacterType[] _combatants;
    public CombatFactory.CombatCharacterType _visualRepresentation;
    public int _numSouls = 3;
    public bool _canBeRandomlyPlaced = true;

    public CombatFormation CreateFormation()
    {
        CombatFormation response = new CombatFormation();
        for (int i = 0; i < _combatants.Length; i++)
        {
            // Each enum value is passed to the combat factory by name; duplicate entries make
            // separate characters, and an empty array gives an empty formation.
            response.AddCharacter(CombatFactory.CreateCombatCharacter(_combatants[i].ToString()));
        }
        return response;
    }
}
