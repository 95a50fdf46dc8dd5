using UnityEngine;

/// <summary>
/// Anything that takes turns. It joins its TurnManager under its TurnType when made and leaves on
/// Destroy; TurnBegin starts its turn and EndTurn hands the turn on.
/// </summary>
public class TurnBasedObject
{
	private TurnManager _turnManager;
	protected bool _destroyed;

	public TurnBasedObject(TurnManager tm, TurnType turnType)
	{
		_turnManager = tm;
		TurnType = turnType;
		_turnManager.Register(this);
	}

	/// <summary>
	/// The object's cell on the map.
	/// </summary>
	public Vector2 GraphPosition { get; set; }

	internal TurnType TurnType { get; private set; }

	protected virtual void TurnBegin()
	{
	}

	/// <summary>
	/// Ignored unless this object holds the turn.
	/// </summary>
	public virtual void EndTurn()
	{
		_turnManager.EndTurn(this);
	}

	public virtual void Destroy()
	{
		_destroyed = true;
		_turnManager.Unregister(this);
	}

	public virtual void Update(float deltaTime)
	{
	}

	internal void BeginTurn()
	{
		TurnBegin();
	}
}
