/*
 * Story constraint met once notoriety passes the expected tier, or sits at that tier with a value
 * at least a threshold rolled once at construction.
 */
using UnityEngine;

public class NotorietyStoryConstraint : StoryEventConstraint
{
    CombatEncounterData.EncounterDifficulty _notorietyExpected;
    int _value;
    NotorietyManager _notorietyManager;
    
    public NotorietyStoryConstraint(CombatEncounterData.EncounterDifficulty notorietyExpected, int minValue, int maxValue, NotorietyManager manager)
    {
        _notorietyExpected = notorietyExpected;
        // The integer Random.Range excludes its max, so min 5 and max 10 gives a threshold from 5
        // to 9.
        _value = Random.Range(minValue, maxValue);
        _notorietyManager = manager;
    }

    public bool IsConstraintMet()
    {
        return (_notorietyManager.Notoriety == _notorietyExpected && _notorietyManager.Value >= _value) || _notorietyManager.Notoriety > _notorietyExpected;
    }
}
