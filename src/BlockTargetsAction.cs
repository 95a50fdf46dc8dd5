/*
 * Adds a fixed block amount to every picked target and then calls back. The block value is set
 * once in the constructor and is the same for all targets.
 */
using UnityEngine;
using CombatActionSpace;

public class BlockTargetsAction : AnimatedCombatAction
{
    private int _block;

    public BlockTargetsAction(   ITargetedCombatAnimation combatAnimation, 
                                ITargetPicker targetPicker, 
                                IActionPurchaser actionPurchaser, 
                                CombatCharacter owner, 
                                int block,  
                                bool isRanged, 
                                bool isFirstStrike,
                                string name, string description) : base(targetPicker, combatAnimation, actionPurchaser, owner, isRanged, isFirstStrike, name, description)
    {
        _block = block;
    }

    protected override void PerformAction(PerformActionCallback callback)
    {
        foreach (CombatCharacter character in Targets)
        {
            character.AddBlock(_block);
        }
        // The callback comes after the loop, so the action reports finished only once every target
        // has its block.
        callback();
    }
}
