/*
 * Runs a batch of combat actions one after another through callbacks: all player actions first, in
 * list order, then all the others. Between the two groups, in a first-strike or standard attacker
 * phase, it raises the matching allies-begin event and waits one second. After the last action it
 * raises the matching finished event and calls the caller's callback. Both groups share one index,
 * which is reset to zero before the second group.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActionExecutor {
	private ActionExecutionCallback _callback;
	private List<ActionExecutingHelper> _playerActionExecutors;
	private List<ActionExecutingHelper> _otherActionExecutors;
	private int _executingIndex;
	/// <summary>
	/// The setters only turn these flags on, and wherever both are checked, first strike takes
	/// precedence over standard.
	/// </summary>
	private bool _isStandardAttackerPhase;
	private bool _isFirstStrikeAttackerPhase;
	
	public ActionExecutor(){

	}

	public void SetIsStandardAttackerPhase(){
		_isStandardAttackerPhase = true;
	}

	public void SetIsFirstStrikeAttackerPhase(){
		_isFirstStrikeAttackerPhase = true;
	}

	/// <summary>
	/// Two FindAll passes split the batch and keep list order; for example, [enemyA, player1,
	/// enemyB] runs player1, then enemyA, then enemyB.
	/// </summary>
	public void ExecuteActions(List<ActionExecutingHelper> actionExecutors, ActionExecutionCallback callback){
		_callback = callback;
		_playerActionExecutors = actionExecutors.FindAll(delegate(ActionExecutingHelper temp) {
			return temp.IsPlayerAction();
		});
		_otherActionExecutors = actionExecutors.FindAll(delegate(ActionExecutingHelper temp) {
			return !temp.IsPlayerAction();
		});
		_executingIndex = 0;
		
		if(_playerActionExecutors.Count > 0){
			_playerActionExecutors[0].Execute(PlayerActionFinishedExecuting);
		}else{
			BeginOtherActionExecutors();
		}
	}
	
	private void PlayerActionFinishedExecuting(){
		_executingIndex ++;
		if(_playerActionExecutors.Count > _executingIndex){
			_playerActionExecutors[_executingIndex].Execute(PlayerActionFinishedExecuting);
		}else{
			BeginOtherActionExecutors();
		}
	}
	
	/// <summary>
	/// With no non-player actions, the begin event and the one-second wait are skipped, but Finish
	/// still raises the finished event.
	/// </summary>
	private void BeginOtherActionExecutors(){
		if (_otherActionExecutors.Count <= 0) {
			Finish();
		}
		else if (_isFirstStrikeAttackerPhase){
			AlliesFirstStrikePhase();
		}else if (_isStandardAttackerPhase) {
			AlliesAttackPhase();
		}else {
			FinishWaiting();
		}
	}

	private void AlliesFirstStrikePhase(){
		WorldEventsManager.CallAlliesBeginFirstStrikeEvent ();
		Delayer.DelayAction (FinishWaiting, 1);
	}

	private void AlliesAttackPhase(){
		WorldEventsManager.CallAlliesBeginAttackingEvent ();
		Delayer.DelayAction (FinishWaiting, 1);
	}

	private void FinishWaiting(){
		_executingIndex = 0;
		if(_otherActionExecutors.Count > 0){
			_otherActionExecutors[0].Execute(OtherActionFinishedExecuting);
		}else{
			Finish();
		}
	}
	
	private void OtherActionFinishedExecuting(){
		_executingIndex ++;
		if (_otherActionExecutors.Count > _executingIndex) {
			_otherActionExecutors [_executingIndex].Execute (OtherActionFinishedExecuting);
		} else {
			Finish ();
		}
	}
	
	private void Finish(){
		if(_isFirstStrikeAttackerPhase){
			WorldEventsManager.CallAlliesFinishedFirstStrikeEvent();
		} else if(_isStandardAttackerPhase){
			WorldEventsManager.CallAlliesFinishedAttackingEvent();
		}
		_callback();
	}
	
	public delegate void ActionExecutionCallback();
}
