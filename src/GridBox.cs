using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Box on the grid that can be clicked to see character's movement. When characters move clicks to this
/// object will be recorded.
/// </summary>
public class GridBox : MonoBehaviour, IGridBox
{
	#region public

	public MouseOverDescription _mouseOver;

	public Sprite _sprite;

	#endregion

	#region Delegates

	public delegate void HidePathDelegate();
	public delegate void ShowPathDelegate(List<Vector2> path);
	
	#endregion

	#region Private

	private Vector2 _graphPosition;

	private IEventSpawning _eventSpawner;

	/// <summary>
	/// Set only when the combat should end that character's turn.
	/// </summary>
	private MapCharacter _characterWaitingOnCombat;

	private PlayerCharacter _pc;

	private ShowPathDelegate _showPathDelegate;
	private HidePathDelegate _hidePathDelegate;
	private CombatTextDisplayFactory _combatTextDisplayFactory = new CombatTextDisplayFactory();
	#endregion

	#region Fields

	private Action<Vector2> _clickMouseCallback;

	#endregion

	#region Getters/Setters

	/// <summary>
	/// Getter and setter for the graph position.
	/// </summary>
	/// <value>The position on the grid.</value>
	public Vector2 GraphPosition
	{
		get
		{
			return _graphPosition;
		}
		set
		{
			_graphPosition = value;
		}
	}

	/// <summary>
	/// Property of the character that occupies this grid box.
	/// </summary>
	/// <value>The character.</value>
	public MapCharacter Occupant
	{
		get;
		private set;
	}

	#endregion

	#region Functions
	
	#region Public

	/// <summary>
	/// Called when character leaves the grid box.
	/// </summary>
	public void Leave()
	{
		Occupant = null;
	}

	/// <summary>
	/// Called when a character moves into this grid box space.
	/// </summary>
	/// <param name="character">Character.</param>
	public void AttemptToEnter(MapCharacter character, bool canEndTurn)
	{
		// Combat needs both sides to enter combat. Otherwise an occupied tile runs both
		// characters' enter callbacks, and an empty tile is just taken.
		if(Occupant != null && character.DoesEnterCombat() && Occupant.DoesEnterCombat())
		{
			InitiateCombat(character, canEndTurn);
		}
		else if(Occupant != null)
		{
			CallEnterFunctions(character, canEndTurn);
		}
		else
		{
			EnterSpace(character, canEndTurn);
		}
	}

	/// <summary>
	/// Initiates combat with the attacker attacking the occupying character.
	/// </summary>
	/// <param name="character">The new character entering the space.</param>
	/// <param name="canEndTurn">If supposed to end player's turn when combat ends.</param>
	private void InitiateCombat(MapCharacter character, bool canEndTurn)
	{
		if (canEndTurn)
		{
			_characterWaitingOnCombat = character;
		}
		else
		{
			_characterWaitingOnCombat = null;
		}
		_combatTextDisplayFactory.CreateCombatTextDisplay("Raid Party", string.Empty, new Color(1, 0, 0, 1.0f));

		// The player character is always passed first when involved; otherwise the entering
		// character is.
		if (character == _pc)
		{
			CombatFactory.CreateCombat(character, Occupant, CombatFinished);
		}
		else if (Occupant == _pc)
		{
			CombatFactory.CreateCombat(Occupant, character, CombatFinished);
		}
		else
		{
			CombatFactory.CreateCombat(character, Occupant, CombatFinished);
		}

		// A non-player attacker takes the tile at once, before combat finishes; the player does
		// not.
		if (character != _pc)
		{
			Occupant = character;
		}
	}
	
	private void CombatFinished()
	{
		if (_characterWaitingOnCombat != null)
		{
			// The stored character is cleared after use so a later combat without canEndTurn does
			// not end its turn.
			_characterWaitingOnCombat.EndTurn();
		}

		_characterWaitingOnCombat = null;
	}

	/// <summary>
	/// Call all the functions associated with entering a space.
	/// </summary>
	/// <param name="character">Character entering this space.</param>
	/// <param name="canEndTurn">If the character can end their turn as a result of this action.</param>
	private void CallEnterFunctions(MapCharacter character, bool canEndTurn)
	{
		// Order: the entering character reacts first, then the occupant, then the move completes.
		character.EnterOccupiedSpace(Occupant, () =>
        {
            Occupant.EnterOccupiedSpace(character, () =>
                {
                    EnterTheSpace(character, canEndTurn);
                });
        });
	}
	
	private void EnterTheSpace(MapCharacter character, bool canEndTurn)
	{
		// The tile is not taken if the entering character's formation is finished after the
		// encounters.
		if(!character.Formation.IsFinished())
		{
			EnterSpace(character, canEndTurn);
		}
	}

	private void EnterSpace(MapCharacter character, bool canEndTurn)
	{
		// Replaces the occupant without calling Leave on the previous one.
		Occupant = character;

		if(canEndTurn)
		{
			character.EndTurn ();
		}
	}

	/// <summary>
	/// Let's the grid box know the character has arrived here.
	/// </summary>
	public void BeginTurnHere(MapCharacter character)
	{
		// Only the player character triggers tile events; when the event finishes, the player's
		// turn ends.
		if(_eventSpawner != null && character is PlayerCharacter)
		{
			_eventSpawner.SpawnEvent(EventFinished);
		}
	}

	private void EventFinished()
	{
		_pc.EndTurn ();
	}

	/// <summary>
	/// Init the specified pc.
	/// </summary>
	/// <param name="pc">Pc.</param>
	public void Init(PlayerCharacter pc, ShowPathDelegate showPathDelegate, HidePathDelegate hidePathDelegate)
	{
		_hidePathDelegate = hidePathDelegate;
		_showPathDelegate = showPathDelegate;
		_pc = pc;
		_sprite.SetTintColor(new Color(1, 1, 1, 0.2f));
	}

	/// <summary>
	/// When the grid box is clicked path the pc to this position.
	/// </summary>
	private void OnMouseDown()
	{
		// A registered click callback takes priority over pathing the player; ReleaseMouseClicks
		// restores pathing.
		if(_clickMouseCallback != null)
		{
			_clickMouseCallback(_graphPosition);
		}
		else if(_pc != null)
		{
			_pc.PathTo(GraphPosition);
		}
	}
	
	public void GetMouseClicks(Action<Vector2> clickCallback)
	{
		// Holds a single callback; a new one replaces the old.
		_clickMouseCallback = clickCallback;
	}
	
	public void ReleaseMouseClicks()
	{
		_clickMouseCallback = null;
	}

	/// <summary>
	/// Used to make this tile have an event when the player enters it.
	/// </summary>
	public void AddEventToSpawn(IEventSpawning eventSpawner, string eventName, string eventDescription)
	{
		// Replaces any earlier spawner. Each call adds another DescriptionDetails component.
		_eventSpawner = eventSpawner;

		AddDescription(eventName, eventDescription);
	}

	private void AddDescription(string descriptionName, string descriptionText)
	{
		DescriptionDetails d = gameObject.AddComponent<DescriptionDetails> ();
		d._title = descriptionName;
		d._description = descriptionText;

		d.SetupForDisplay ();
		_mouseOver.Init (d);
		_mouseOver.OffsetDescriptionFromMyPosition(new Vector3(0.0f, 30.0f, 0.0f));
	}

	public bool HasEventSpawner()
	{
		return _eventSpawner != null;
	}

	public void OnMouseEnter()
	{
		// Requires Init with a player character and delegates before any mouse input.
		_showPathDelegate(_pc.GetPathToPoint(GraphPosition));

		_mouseOver.OnMouseEnter();
	}
	
	public void OnMouseOver()
	{
		_mouseOver.OnMouseOver();
	}
	
	public void OnMouseExit()
	{
		_hidePathDelegate();

		_mouseOver.OnMouseExit();
	}

	#endregion

	#endregion
}
