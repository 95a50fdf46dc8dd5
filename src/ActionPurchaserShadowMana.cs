/*
 * Prices an action in shadow mana held by a ShadowManaSource, with an optional Transform naming
 * where the spent-mana doobers fly. CanAfford, PurchaseAction and ReturnCost check, take and
 * refund the same fixed cost.
 */
using UnityEngine;

public class ActionPurchaserShadowMana : IActionPurchaser {

    private int _cost;
    private ShadowManaSource _manaSystem;
    private Transform _endPoint;

    // -------------------------------------------------------------------------------------------------
    public ActionPurchaserShadowMana(int cost, ShadowManaSource manaSystem, Transform endPoint)
    {
        _cost = cost;
        _manaSystem = manaSystem;
        _endPoint = endPoint;
    }

    // -------------------------------------------------------------------------------------------------
    public bool CanAfford()
    {
        return _cost <= _manaSystem.ShadowMana;
    }

    // -------------------------------------------------------------------------------------------------
    public void PurchaseAction()
    {
        // With no end point the target is (0, 0.1, 0) rather than Vector3.zero, because SpendMana
        // skips the outgoing doobers when the end position is exactly zero.
        Vector3 endVec = _endPoint == null ? new Vector3(0, 0.1f, 0) : _endPoint.position;
        _manaSystem.SpendMana(_cost, endVec);
    }

    // -------------------------------------------------------------------------------------------------
    public void ReturnCost() {
        // The refund goes through GainMana, which adds one unit at a time and spawns one doober
        // per unit.
        _manaSystem.GainMana(_cost);
    }
}
