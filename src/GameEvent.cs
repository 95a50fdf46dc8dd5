/*
 * Holds an event's choices and applies one of them by index. It throws InvalidChoiceException for
 * an index outside the list and ActivatedUnactivatableChoiceException when the choice cannot be
 * chosen. The choice's effect runs only when both checks pass.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameEvent {

	List<EventChoice> _choices;

	public GameEvent(List<EventChoice> choices)
	{
		_choices = choices;
	}

	public void ActivateChoice(int choiceIndex)
	{
		if(choiceIndex >= _choices.Count || choiceIndex < 0)
		{
			throw new InvalidChoiceException();
		}
        EventChoice choice = _choices[choiceIndex];
        if (!choice.CanChoose())
        {
            throw new ActivatedUnactivatableChoiceException();
        }
        choice.Choose();
	}
}

public class InvalidChoiceException : Exception
{
    public InvalidChoiceException() { }
}

public class ActivatedUnactivatableChoiceException : Exception
{
    public ActivatedUnactivatableChoiceException() { }
}
