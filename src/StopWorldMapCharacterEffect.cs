/*
 * Stops a map character's actions on creation and counts its turn ends; when the count reaches
 * zero it unsubscribes and resumes them. A duration of 0 or 1 both resume after the first turn
 * end.
 */
using UnityEngine;

public class StopWorldMapCharacterEffect {
	private int _duration;
	private MapCharacter _stoppedCharacter;

	public StopWorldMapCharacterEffect(MapCharacter toStop, int duration){
		_duration = duration;
		_stoppedCharacter = toStop;
		_stoppedCharacter.StopActions ();
		_stoppedCharacter.TurnEndEvent += TurnEnded;
	}

	private void TurnEnded(){
		_duration --;
		if (_duration <= 0) {
			Cleanup ();
		}
	}

	private void Cleanup(){
		_stoppedCharacter.TurnEndEvent -= TurnEnded;
		_stoppedCharacter.ContinueActions ();
	}
}
