using System;

/// <summary>
/// Drives a combat module frame by frame: starts a turn, waits until its picks and actions are done,
/// finishes it, and once one side is beaten tells everyone registered that the fight is over.
/// </summary>
public class CombatDriver
{
	private Action _combatFinished = () => {};
	private bool _isRunningTurn;
	private bool _isFinished;

	public CombatDriver(ICombatModule module)
	{
		CombatModule = module;
	}

	public ICombatModule CombatModule { get; private set; }

	public void RegisterToCombatFinishedEvent(Action callback)
	{
		_combatFinished += callback;
	}

	public void BeginCombat()
	{
		RunTurn();
	}

	public void Update()
	{
		CombatModule.Update();

		if (_isFinished)
		{
			return;
		}

		if (_isRunningTurn)
		{
			if (!CombatModule.IsRunningTurn)
			{
				CombatModule.FinishThisTurn();
				_isRunningTurn = false;
			}
		}
		else if (CombatModule.IsFinished)
		{
			// Reported once; the owners close the visuals and clean up afterwards.
			_isFinished = true;
			_combatFinished();
		}
		else
		{
			RunTurn();
		}
	}

	public void CleanupCombat()
	{
		CombatModule.CleanupCombat();
	}

	private void RunTurn()
	{
		_isRunningTurn = true;
		CombatModule.RunTurn();
	}
}
