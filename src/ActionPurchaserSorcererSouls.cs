/*
 * Prices an action in souls held by a SoulEater. CanAfford tests the soul count against a fixed
 * cost, PurchaseAction consumes that cost and ReturnCost adds it back.
 */
using UnityEngine;

public class ActionPurchaserSorcererSouls : IActionPurchaser {

    private int _soulCost;
    private SoulEater _soulEater;

    // -------------------------------------------------------------------------------------------------
    public ActionPurchaserSorcererSouls(int soulCost, SoulEater soulEater)
    {
        _soulCost = soulCost;
        _soulEater = soulEater;
    }

    // -------------------------------------------------------------------------------------------------
    public bool CanAfford()
    {
        // Holding exactly the cost is enough, e.g. 4 souls against a cost of 4 passes.
        return _soulEater.Souls >= _soulCost;
    }

    // -------------------------------------------------------------------------------------------------
    public void PurchaseAction()
    {
        _soulEater.ConsumeSouls(_soulCost);
    }

    // -------------------------------------------------------------------------------------------------
    public void ReturnCost() {
        // Adds back exactly _soulCost, the same amount PurchaseAction consumed.
        _soulEater.AddSouls(_soulCost);
    }
}
