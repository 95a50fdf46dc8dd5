using System.Collections.Generic;

/// <summary>
/// Targets only its owner, with no filter and no choice by the player, and reports finished
/// synchronously.
/// </summary>
public class SelfTargetPicker : AllTargetPicker
{
	private CombatCharacter _self;

	public SelfTargetPicker(CombatCharacter self) : base(null)
	{
		_self = self;
	}

	public override void BeginPicking(List<CombatCharacter> allies, List<CombatCharacter> enemies, CombatCharacter picker, SingleTargetPickerSpace.FinishedPickingTarget finishedPickingCallback)
	{
		Targets = new List<CombatCharacter> { _self };
		finishedPickingCallback();
	}
}
