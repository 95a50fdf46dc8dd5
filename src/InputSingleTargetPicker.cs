using System.Collections.Generic;

/// <summary>
/// The player picks one target among those the filter allows, through a TargetChooser. Picking
/// finishes once a fighter is clicked, or at once with no target when the filter leaves nobody.
/// </summary>
public class InputSingleTargetPicker : AllTargetPicker
{
	private TargetChooser _chooser;
	private SingleTargetPickerSpace.FinishedPickingTarget _finishedPickingCallback;

	public InputSingleTargetPicker(TargetChooser chooser, ITargetFilter filter) : base(filter)
	{
		_chooser = chooser;
	}

	public override void BeginPicking(List<CombatCharacter> allies, List<CombatCharacter> enemies, CombatCharacter picker, SingleTargetPickerSpace.FinishedPickingTarget finishedPickingCallback)
	{
		_finishedPickingCallback = finishedPickingCallback;
		Targets = new List<CombatCharacter>();

		List<CombatCharacter> choices = Filter.FilterTargetChoices(allies, enemies);
		if (choices.Count == 0)
		{
			finishedPickingCallback();
			return;
		}
		_chooser.ChooseTarget(choices, TargetChosen);
	}

	private void TargetChosen(CombatCharacter target)
	{
		Targets.Add(target);
		_finishedPickingCallback();
	}
}
