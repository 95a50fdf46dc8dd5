/*
 * Story constraint that holds while the bound formation has at least the required number of free
 * slots.
 */
using UnityEngine;

public class ArmySizeStoryConstraint : StoryEventConstraint
{
    int _amountUnderMaxSizeRequired;
    CombatFormation _formationToCheck;
    public ArmySizeStoryConstraint(int amountUnderMaxSize, CombatFormation formationToCheck)
    {
        _amountUnderMaxSizeRequired = amountUnderMaxSize;
        _formationToCheck = formationToCheck;
    }

    public bool IsConstraintMet()
    {
        int openSpot = _formationToCheck.MaxArmySize - _formationToCheck.Characters.Count;
        // Example: max size 6 with 4 characters gives 2 open spots, which meets a requirement of 2
        // but not 3.
        return openSpot >= _amountUnderMaxSizeRequired;
    }
}
