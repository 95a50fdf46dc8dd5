using System;
using CombatActionSpace;

/// <summary>
/// Creates a unit by its character name and sends it to the owner's formation as a reinforcement,
/// so it joins the fight when the turn ends. The animation plays on the owner.
/// </summary>
public class SummonCreatureCombatAction : AnimatedCombatAction
{
	public event Action<CombatCharacter> SummonedUnitEvent = (CombatCharacter summoned) => {};

	private string _creatureName;

	public SummonCreatureCombatAction(string creatureName, ITargetedCombatAnimation combatAnimation, IActionPurchaser actionPurchaser, CombatCharacter owner, string name, string description)
		: base(new SelfTargetPicker(owner), combatAnimation, actionPurchaser, owner, true, false, name, description)
	{
		_creatureName = creatureName;
	}

	protected override void PerformAction(PerformActionCallback callback)
	{
		CombatCharacter summoned = CombatFactory.CreateCombatCharacter(_creatureName);
		Owner.Formation.AddReinforcementCharacter(summoned);
		SummonedUnitEvent(summoned);
		callback();
	}
}
