/*
 * Tracks a notoriety meter that fills each turn or through direct changes. When the meter passes
 * the current threshold, it raises the encounter difficulty one step, subtracts that threshold and
 * moves to the next one. ChangeNotorietyValue is the single entry point for value changes. It
 * either passes the new value to NotorietyEventManager or calls IncreaseNotoriety, which forwards
 * the new threshold and difficulty. Enemy spawns reported by the event manager are raised again to
 * this class's listeners.
 */
using UnityEngine;

public class NotorietyManager
{
    /// <summary>
    /// Events start with an empty delegate so they can be invoked with no subscribers.
    /// </summary>
    public event NotorietyEventManager.EnemySpawnDelegate EnemySpawnEvent = delegate { };

    public delegate void NotorietyIncreasedDelegate();
    public event NotorietyIncreasedDelegate NotorietyIncreasedEvent = delegate { };

    public event System.Action<int> NotorietyValueIncreasedEvent = delegate { };

    private CombatEncounterData.EncounterDifficulty _notoriety = CombatEncounterData.EncounterDifficulty.Low;
    private int[] _increaseValues = new int[] { 130, 300, 330, 640};
    private int _maxValue = 1;
    private int _maxValueIndex = 0;
    private INotorietyVisuals _visuals;
    private int _notorietyPerTurn = 1;
    private NotorietyEventManager _notorietyEventManager;
    private int _notorietyValue = 0;
    private int _notorietyGenerated;
    private int _notorietyPurchased;

    public NotorietyManager(INotorietyVisuals visuals, EnemyUnitSpawnManager spawnManager)
    {
        _visuals = visuals;
        _visuals.UpdateNotoriety(_notoriety);

        _maxValue = _increaseValues[0];

        _notorietyEventManager = new NotorietyEventManager(_maxValue, spawnManager, _notoriety);
        _notorietyEventManager.EnemySpawnEvent += EnemySpawned;

        FactoryRegistrationManager.RegisterNotorietyManager(this);
    }

    public CombatEncounterData.EncounterDifficulty Notoriety {
        get { return _notoriety; }
    }

    public int NotorietyPerTurn
    {
        get { return _notorietyPerTurn; }
    }

    public int Value
    {
        get { return _notorietyValue; }
    }

    public int MaxValue
    {
        get { return _maxValue; }
    }

    public int NotorietyGenerated
    {
        get { return _notorietyGenerated; }
    }

    public int NotorietyPurchased
    {
        get { return _notorietyPurchased; }
    }

    private void EnemySpawned()
    {
        EnemySpawnEvent();
    }

    private void IncreaseNotoriety()
    {
        _maxValueIndex++;
        // The fourth raise finds the index past the last threshold and returns, leaving value,
        // threshold and difficulty untouched, so the value keeps growing above 640.
        if (_maxValueIndex >= _increaseValues.Length)
        {
            return;
        }

        if (_notoriety < CombatEncounterData.EncounterDifficulty.Extreme)
        {
            _notoriety = (CombatEncounterData.EncounterDifficulty)((int)_notoriety + 1);
        }

        _visuals.UpdateNotoriety(_notoriety);

        // Carries the excess over: a value of 131 against a threshold of 130 leaves 1 toward the
        // next threshold of 300.
        _notorietyValue -= _maxValue;
        _maxValue = _increaseValues[_maxValueIndex];

        _notorietyEventManager.NotorietyIncreased(_maxValue, _notoriety);

        NotorietyIncreasedEvent();
    }

    public void EndTurn()
    {
        // A zero or negative per-turn rate adds nothing here; it never drains the meter.
        if (_notorietyPerTurn > 0)
        {
            ChangeNotorietyValue(_notorietyPerTurn, true);
        }
    }

    public void ChangeNotorietyPerTurn(int notorietyPerTurnDelta)
    {
        _notorietyPerTurn += notorietyPerTurnDelta;
    }

    public void ChangeNotorietyValue(int notorietyDelta, bool isGenerated = false)
    {
        if (isGenerated)
        {
            _notorietyGenerated += notorietyDelta;
        }
        else
        {
            _notorietyPurchased += notorietyDelta;
        }

		// The totals above record the raw delta, but the value is clamped at zero, so a large
		// negative delta can subtract more from a total than from the value.
		_notorietyValue += notorietyDelta;
		_notorietyValue = Mathf.Max(0, _notorietyValue);
        NotorietyValueIncreasedEvent(notorietyDelta);

        // The comparison is strictly greater, so reaching exactly the threshold does not raise
        // notoriety. Only one raise happens per call, even if the delta spans several thresholds.
        if (_notorietyValue > _maxValue)
        {
            IncreaseNotoriety();
        }
        else
        {
            _notorietyEventManager.ValueIncreased(_notorietyValue);
        }
    }
}
