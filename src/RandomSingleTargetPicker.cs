using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Targets one character chosen at random among those the filter allows; none when the filter
/// leaves nobody.
/// </summary>
public class RandomSingleTargetPicker : AllTargetPicker
{
	public RandomSingleTargetPicker(ITargetFilter filter) : base(filter) { }

	public override void BeginPicking(List<CombatCharacter> allies, List<CombatCharacter> enemies, CombatCharacter picker, SingleTargetPickerSpace.FinishedPickingTarget finishedPickingCallback)
	{
		List<CombatCharacter> choices = Filter.FilterTargetChoices(allies, enemies);
		Targets = new List<CombatCharacter>();
		if (choices.Count > 0)
		{
			Targets.Add(choices[Random.Range(0, choices.Count)]);
		}
		finishedPickingCallback();
	}
}
