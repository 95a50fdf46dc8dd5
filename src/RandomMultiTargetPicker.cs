using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Targets several characters chosen at random among those the filter allows. With repeats allowed
/// every pick is drawn from all choices, so one character can be hit more than once (sparks);
/// otherwise each character is picked at most once, so fewer choices give fewer targets.
/// </summary>
public class RandomMultiTargetPicker : AllTargetPicker
{
	private int _numTargets;
	private bool _allowRepeats;

	public RandomMultiTargetPicker(ITargetFilter filter, int numTargets, bool allowRepeats) : base(filter)
	{
		_numTargets = numTargets;
		_allowRepeats = allowRepeats;
	}

	public override void BeginPicking(List<CombatCharacter> allies, List<CombatCharacter> enemies, CombatCharacter picker, SingleTargetPickerSpace.FinishedPickingTarget finishedPickingCallback)
	{
		List<CombatCharacter> choices = Filter.FilterTargetChoices(allies, enemies);
		Targets = new List<CombatCharacter>();
		while (Targets.Count < _numTargets && choices.Count > 0)
		{
			int index = Random.Range(0, choices.Count);
			Targets.Add(choices[index]);
			if (!_allowRepeats)
			{
				choices.RemoveAt(index);
			}
		}
		finishedPickingCallback();
	}
}
