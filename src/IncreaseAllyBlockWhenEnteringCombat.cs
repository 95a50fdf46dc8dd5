/// <summary>
/// Artifact that, each time the formation it was applied to starts combat, raises every character
/// in that formation to at least _blockAmount block.
/// </summary>
public class IncreaseAllyBlockWhenEnteringCombat : Artifact
{
    int _blockAmount;

    CombatFormation _formationAffecting;

    public IncreaseAllyBlockWhenEnteringCombat(int blockAmount, string name,  string artName) : base(artName, name)
    {
        _blockAmount = blockAmount;
    }

    public override void ApplyTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        // The formation is kept so RemoveTrait unsubscribes from the same formation it subscribed
        // to.
        _formationAffecting = mapCharacter.Formation;
        _formationAffecting.CombatStartedEvent += CombatStarted;
    }

    private void CombatStarted(CombatFormation duh)
    {
        foreach (CombatCharacter cc in _formationAffecting.Characters)
        {
            // Only tops block up to the target. With a target of 5, block 2 gains 3, block 5 gains
            // 0, and block 7 is left as it is.
            if (cc.Block <= _blockAmount)
            {
                cc.AddBlock(_blockAmount - cc.Block);
            }
        }
    }

    public override void RemoveTrait(CombatCharacter combatCharacter, MapCharacter mapCharacter)
    {
        _formationAffecting.CombatStartedEvent -= CombatStarted;
    }
}
