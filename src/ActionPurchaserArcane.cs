/*
 * Charges an action's price in arcane points from an ArcaneManager. CanAfford compares the fixed
 * cost with the current balance, PurchaseAction deducts it, and ReturnCost adds the same amount
 * back so a purchase can be undone.
 */
using UnityEngine;

public class ActionPurchaserArcane : IActionPurchaser {

    private int _cost;
    private ArcaneManager _arcane;

    // -------------------------------------------------------------------
    public ActionPurchaserArcane(int cost, ArcaneManager arcane)
    {
        _cost = cost;
        _arcane = arcane;
    }

    // -------------------------------------------------------------------
    public bool CanAfford() {

        // Holding exactly the cost is enough, e.g. cost 3 with 3 arcane passes.
        return _cost <= _arcane.Arcane;
    }

    // -------------------------------------------------------------------
    public void PurchaseAction() {

        _arcane.SpendArcane(_cost);
    }

    // -------------------------------------------------------------------
    public void ReturnCost() {
        // The refund goes through GainArcane, which caps at kMaxArcane, so near the cap part of
        // the refund is cut off.
        _arcane.GainArcane(_cost);
    }
}
