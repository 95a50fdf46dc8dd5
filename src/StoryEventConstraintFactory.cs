/// <summary>
/// Static factory for story event constraints. Its three public static fields must be assigned
/// before the matching Create method runs, because each constraint is given the notoriety manager,
/// the sorcerer's formation or the shared variable store. Ranges, amounts and expected values are
/// passed through unchanged.
/// </summary>
public class StoryEventConstraintFactory
{
    public static NotorietyManager _notorietyManager;
    public static MapCharacter _sorcererMapCharacter;
    public static StoryEventVariables _variables;

    public StoryEventConstraintFactory()
    {
    }

    public static NotorietyStoryConstraint CreateNotorietyStoryConstraint(CombatEncounterData.EncounterDifficulty notorietyExpected, int minValue, int maxValue)
    {
        return new NotorietyStoryConstraint(notorietyExpected, minValue, maxValue, _notorietyManager);
    }

    public static ArmySizeStoryConstraint CreateArmySizeStoryConstraint(int amountUnderMaxSize)
    {
        return new ArmySizeStoryConstraint(amountUnderMaxSize, _sorcererMapCharacter.Formation);
    }

    public static StoryVariableConstraint CreateStoryVariableConstraint(string variableName, float expectedValue)
    {
        return new StoryVariableConstraint(variableName, expectedValue, _variables);
    }

    public static HasPartyMemberConstraint CreateHasPartyMemberConstraintData(CombatFactory.CombatCharacterType typeToLookFor)
    {
        return new HasPartyMemberConstraint(typeToLookFor, _sorcererMapCharacter.Formation);
    }
}
