/// <summary>
/// Takes the Delayer turn, the last of each round, and holds it for delayTime seconds of game time
/// so that the moves made before it can play out.
/// </summary>
public class TurnDelayer : TurnBasedObject
{
	private float _delayTime;
	private float _timeLeft;
	private bool _isMyTurn;

	public TurnDelayer(TurnManager tm, float delayTime) : base(tm, TurnType.Delayer)
	{
		_delayTime = delayTime;
	}

	protected override void TurnBegin()
	{
		_isMyTurn = true;
		_timeLeft = _delayTime;
	}

	public override void Update(float deltaTime)
	{
		if (!_isMyTurn)
		{
			return;
		}
		_timeLeft -= deltaTime;
		if (_timeLeft > 0.0f)
		{
			return;
		}
		_isMyTurn = false;
		EndTurn();
	}
}
