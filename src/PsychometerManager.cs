/*
 * Converts mana overspending into a psycho meter. Each overspent point adds a random 3 to 8, and
 * passing 100 subtracts 100 and shows a random psychosis event. Combat and world-event
 * notifications set flags that postpone the psychosis event until neither is active. TurnBegan
 * drains one point per turn.
 */
using UnityEngine;

public class PsychometerManager
{
    public const int kMaxPsychoValue = 100;
    public const int kMaxPsychoValuePerMana = 8;
    public const int kMinPsychoValuePerMana = 3;
    public const int kPsychoticDamage = 2;

    public System.Action<int> PsychoGainedEvent = delegate { };

    private int _psychoValue = 0;
    private CombatCharacter _psychomancer;

    private bool _inCombat;
    private bool _inEvent;
    private bool _isWaiting;

    public PsychometerManager(ISorcererManaSystem manaSystem, CombatCharacter psychomancer)
    {
        manaSystem.AllowsOverspending = true;
        manaSystem.OverspentManaEvent += OverspentMana;

        _psychomancer = psychomancer;

        WorldEventsManager.combatStartedEvent += new WorldEventsManager.CombatStartedEvent(CombatBegan);
        WorldEventsManager.combatFinishedEvent += new WorldEventsManager.CombatFinishedEvent(CombatEnded);
        WorldEventsManager.EventBeganEvent += new System.Action(EventBegan);
        WorldEventsManager.EventFinishedEvent += new System.Action(EventFinished);
    }

    public int PsychoValue
    {
        get { return _psychoValue; }
    }

    private void OverspentMana(int amount)
    {
        for (int i = 0; i < amount; i++)
        {
            GainPsychoForMana();
        }
    }

    private void GainPsychoForMana()
    {
        // Integer Random.Range excludes its upper bound, hence the +1 so that 8 can be rolled.
        int value = UnityEngine.Random.Range(kMinPsychoValuePerMana, kMaxPsychoValuePerMana+1);

        _psychoValue += value;

        PsychoGainedEvent(value);

        // For example, 97 plus a roll of 6 gives 103, which drops to 3 after 100 is subtracted.
        if (_psychoValue > kMaxPsychoValue)
        {
            ApplyPsychoticConsequences();
        }
    }

    private void ApplyPsychoticConsequences()
    {
        _psychoValue -= kMaxPsychoValue;

        if (!_inCombat && !_inEvent)
        {
            ShowPsychoEvent();
        }
        else
        {
            // This is a single flag, so several overflows while waiting produce only one event.
            _isWaiting = true;
        }
    }

    public void TurnBegan() {
        _psychoValue--;
        _psychoValue = Mathf.Max(_psychoValue, 0);
    }

    private void CombatBegan(CombatFormation attackers, CombatFormation defenders)
    {
        _inCombat = true;
    }

    private void CombatEnded(CombatFormation attackers, CombatFormation defenders)
    {
        _inCombat = false;

        // Fires the postponed event only once the other blocking state is also clear;
        // EventFinished mirrors this check.
        if (_isWaiting && !_inEvent)
        {
            ShowPsychoEvent();
        }
    }

    private void EventBegan()
    {
        _inEvent = true;
    }

    private void EventFinished()
    {
        _inEvent = false;

        if (_isWaiting && !_inCombat)
        {
            ShowPsychoEvent();
        }
    }

    private void ShowPsychoEvent()
    {
        _isWaiting = false;

        // A value above 0.5 picks the first event, otherwise the second, giving roughly even odds.
        float value = UnityEngine.Random.value;
        if (value > .5f)
        {
            (Resources.Load("Events/Psychosis1") as GameObject).GetComponent<EventData>().CreateEvent(null, Nothing);
        }
        else
        {
            (Resources.Load("Events/Psychosis2") as GameObject).GetComponent<EventData>().CreateEvent(null, Nothing);
        }
    }

    /// <summary>
    /// Completion callback handed to CreateEvent; nothing happens when the event closes.
    /// </summary>
    private void Nothing()
    {

    }
}
