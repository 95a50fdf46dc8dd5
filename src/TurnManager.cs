using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Runs the turns. A round gives each TurnType a turn in the enum's order (City, Player,
/// NuetralNPC, Monster, Delayer). In a type's turn its objects take their turns one after another:
/// each gets TurnBegin and hands the turn on with EndTurn, or by being destroyed. A type with no
/// objects is passed over. The turn begin callbacks run each time a new round starts after the
/// last type; Begin starts the first round without them. No new round starts once no Player object
/// is left: the sorcerer's map character is destroyed when he dies, and the game is over.
/// </summary>
public class TurnManager
{
	private static readonly TurnType[] _order = (TurnType[])Enum.GetValues(typeof(TurnType));

	private List<TurnBasedObject> _objects = new List<TurnBasedObject>();
	/// <summary>
	/// The current type's objects still to take their turn, listed when the type's turn began, so an
	/// object made during its own type's turn waits for the next round.
	/// </summary>
	private List<TurnBasedObject> _waiting = new List<TurnBasedObject>();
	private TurnBasedObject _current;
	private int _typeIndex;
	private bool _begun;
	private bool _running;
	private Action _turnBeginEvent = () => { };

	public void RegisterToTurnBeginEvent(Action callback)
	{
		_turnBeginEvent += callback;
	}

	public void Begin()
	{
		_begun = true;
		BeginTypeTurn(0);
		RunTurns();
	}

	public void Update(float deltaTime)
	{
		foreach (TurnBasedObject turnBasedObject in _objects.ToArray())
		{
			// Skips an object destroyed by an earlier one's Update this frame.
			if (_objects.Contains(turnBasedObject))
			{
				turnBasedObject.Update(deltaTime);
			}
		}
		// Carries on a round that RunTurns held back.
		RunTurns();
	}

	/// <summary>
	/// Cuts the current turn short and moves forward through the order to that type's turn. The
	/// types in between get no turn, and passing the last type starts a new round, callbacks
	/// included. A late EndTurn from the cut-short object is then ignored.
	/// </summary>
	public void ForceTurnTypeTo(TurnType turnType)
	{
		int index = Array.IndexOf(_order, turnType);
		_current = null;
		if (index <= _typeIndex)
		{
			_turnBeginEvent();
		}
		BeginTypeTurn(index);
		RunTurns();
	}

	public IEnumerable<TurnBasedObject> GetObjectsOfType(TurnType turnType)
	{
		return _objects.Where(turnBasedObject => turnBasedObject.TurnType == turnType).ToList();
	}

	internal void Register(TurnBasedObject turnBasedObject)
	{
		_objects.Add(turnBasedObject);
	}

	/// <summary>
	/// A destroyed object loses any turn still to come, and its current turn ends with it.
	/// </summary>
	internal void Unregister(TurnBasedObject turnBasedObject)
	{
		_objects.Remove(turnBasedObject);
		_waiting.Remove(turnBasedObject);
		if (turnBasedObject == _current)
		{
			_current = null;
			RunTurns();
		}
	}

	/// <summary>
	/// Counts only from the object holding the turn, so a repeated or late EndTurn changes nothing.
	/// </summary>
	internal void EndTurn(TurnBasedObject turnBasedObject)
	{
		if (turnBasedObject != _current)
		{
			return;
		}
		_current = null;
		RunTurns();
	}

	private void BeginTypeTurn(int index)
	{
		_typeIndex = index;
		_waiting = GetObjectsOfType(_order[index]).ToList();
	}

	/// <summary>
	/// Hands out turns until an object holds one. It is a loop, and an EndTurn made inside it only
	/// marks the turn done, so objects that pass at once never nest calls. At most one new round
	/// starts per call: if nothing holds a turn, the rounds go on one per Update.
	/// </summary>
	private void RunTurns()
	{
		if (!_begun || _running)
		{
			return;
		}
		_running = true;
		bool startedRound = false;
		while (_current == null)
		{
			if (_waiting.Count > 0)
			{
				_current = _waiting[0];
				_waiting.RemoveAt(0);
				_current.BeginTurn();
			}
			else if (_typeIndex < _order.Length - 1)
			{
				BeginTypeTurn(_typeIndex + 1);
			}
			else if (!startedRound && _objects.Exists(turnBasedObject => turnBasedObject.TurnType == TurnType.Player))
			{
				startedRound = true;
				_turnBeginEvent();
				BeginTypeTurn(0);
			}
			else
			{
				break;
			}
		}
		_running = false;
	}
}
