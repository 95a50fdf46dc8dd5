using System.Collections.Generic;

public class EnemyTargetFilter : BaseTargetFilter
{
	public EnemyTargetFilter(params ITargetFilterRule[] targetFilterRules) : base(targetFilterRules) { }

	/// <summary>
	/// Offers only the opposing side. Back-row rules in the base class are applied afterwards.
	/// </summary>
	protected override List<CombatCharacter> FilterBeforeBackRowFiltering(List<CombatCharacter> allies, List<CombatCharacter> enemies)
	{
		return enemies;
	}
}
