/*
 * Pairs a narrative text and a gameplay text with an effect. CanChoose and Choose just forward to
 * that effect, so callers check CanChoose before Choose, as GameEvent does.
 */
using UnityEngine;

public class EventChoice {

	string _narrativeDescription;
	string _gameplayDescription;

	IEventChoiceEffect _effect;


	public EventChoice(string narrativeDescription, string gameplayDescription, IEventChoiceEffect effect)
	{
		_narrativeDescription = narrativeDescription;
		_gameplayDescription = gameplayDescription;
		_effect = effect;
	}

	public string GetNarrativeDescription()
	{
		return _narrativeDescription;
	}

	public string GetGameplayDescription()
	{
		return _gameplayDescription;
	}


	public bool CanChoose()
	{
		return _effect.CanActivate();
	}


	public void Choose()
	{
		_effect.Activate();
	}
}
