/*
 * Serialized character type that the factory turns into a party-member constraint when a story
 * moment is built.
 */
using UnityEngine;

public class HasPartyMemberConstraintData : StoryEventConstraintData
{
    public CombatFactory.CombatCharacterType _typeToLookFor;
    
    public override StoryEventConstraint CreateConstraint()
    {
        return StoryEventConstraintFactory.CreateHasPartyMemberConstraintData(_typeToLookFor);
    }
}
