/*
 * Tracks influence and gold for the player. Setting Influence clamps it to zero or more and pushes
 * it to the visuals. ModifyGold clamps gold between _minGold and MaxGold and announces only gains.
 * EndTurn adds the per-turn income through ModifyGold. The constructor shows the starting
 * influence and registers the manager with FactoryRegistrationManager.
 */
using UnityEngine;

public class InfluenceManager
{
    int _influence;
    int _gold;
    int _goldPerTurn;
    /// <summary>
    /// Lower bound applied on each ModifyGold call. Changing it does not re-clamp gold until the
    /// next call.
    /// </summary>
    public int _minGold = 0;

    IInfluenceVisuals _influenceVisuals;

    /// <summary>
    /// Starts with an empty delegate so it can be invoked without a null check.
    /// </summary>
    public System.Action<int> GoldGainedEvent = delegate {};

    public InfluenceManager(IInfluenceVisuals influenceVisuals)
    {
        _influenceVisuals = influenceVisuals;
        UpdateInfluenceVisuals();
        FactoryRegistrationManager.RegisterInfluenceManager(this);
    }

    #region Properties

    public int Influence
    {
        get 
        {
            return _influence;
        }
        set
        {
            // A negative value is stored as 0, so setting -3 gives 0.
            _influence = Mathf.Max(value, 0);
            UpdateInfluenceVisuals();
        }
    }

    public int Gold
    {
        get
        {
            return _gold;
        }
    }

    public int GoldPerTurn
    {
        get
        {
            return _goldPerTurn;
        }
    }

    public int MaxGold
    {
        get
        {
            return 1000;
        }
    }

    #endregion

    private void UpdateInfluenceVisuals()
    {
        _influenceVisuals.SetInfluence(Influence);
    }

    public void ModifyGoldPerTurn(int goldPerTurnDelta)
    {
        _goldPerTurn += goldPerTurnDelta;
    }

    public void ModifyGold(int goldDelta)
    {
        _gold += goldDelta;
        // With 990 gold and a delta of +30, the sum 1020 is capped to 1000, while GoldGainedEvent
        // below still reports 30.
        _gold = Mathf.Min(Mathf.Max(_gold, _minGold), MaxGold);

        // Losses and zero changes raise no event.
        if (goldDelta > 0)
        {
            GoldGainedEvent(goldDelta);
        }
    }

    public void EndTurn()
    {
        // Negative income lowers gold, but not below _minGold.
        ModifyGold(_goldPerTurn);
    }

}
