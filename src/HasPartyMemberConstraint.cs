/// <summary>
/// Story constraint met when the bound formation holds any character whose Name equals the text of
/// the chosen enum value; the first match is enough, and an empty formation never meets it.
/// </summary>
public class HasPartyMemberConstraint : StoryEventConstraint
{
    CombatFactory.CombatCharacterType _typeToLookFor;
    CombatFormation _formationToCheck;

    public HasPartyMemberConstraint(CombatFactory.CombatCharacterType typeToLookFor, CombatFormation formationToCheck)
    {
        _typeToLookFor = typeToLookFor;
        _formationToCheck = formationToCheck;
    }

    public bool IsConstraintMet()
    {
        CombatCharacter character = _formationToCheck.Characters.Find(cc => { return cc.Name == _typeToLookFor.ToString(); });
        return (character != null);
    }
}
