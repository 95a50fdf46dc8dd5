/*
 * A template for target filters: a subclass supplies the raw candidate list, and then every rule
 * runs in array order, each one receiving the previous rule's output.
 */
using System.Collections.Generic;
using UnityEngine;

// base class for a target filter
public abstract class BaseTargetFilter : ITargetFilter
{
	private ITargetFilterRule[] _targetFilterRules;
    protected abstract List<CombatCharacter> FilterBeforeBackRowFiltering(List<CombatCharacter> allies, List<CombatCharacter> enemies);
	
	public BaseTargetFilter(ITargetFilterRule[] targetFilterRules)
	{
		_targetFilterRules = targetFilterRules;
	}
	
	public List<CombatCharacter> FilterTargetChoices(
		List<CombatCharacter> allies, 
		List<CombatCharacter> enemies)
	{
        List<CombatCharacter> result = FilterBeforeBackRowFiltering(allies, enemies);

		return GetValidChoices(result);
	}

	protected List<CombatCharacter> GetValidChoices(List<CombatCharacter> choices)
	{
		// Copying means the first rule gets a new list, not the one the subclass returned; with no
		// rules, the copy comes back unchanged.
		List<CombatCharacter> validChoices = new List<CombatCharacter>(choices);
		
		foreach (ITargetFilterRule rule in _targetFilterRules)
		{
			validChoices = rule.Filter(validChoices);
		}
		
		return (validChoices);
	}
}
