/*
 * Prices an action in three mana colours, fire, earth and water, drawn from an
 * ISorcererManaSystem. CanAfford needs every colour to be covered unless the system allows
 * overspending. PurchaseAction spends each colour toward an end point, and ReturnCost adds all
 * three back.
 */
using UnityEngine;

public class ActionPurchaserSorcererMana : IActionPurchaser {

    private int _fireCost;
    private int _earthCost;
    private int _waterCost;
    private ISorcererManaSystem _manaSystem;
    private Transform _endPoint;

    // -------------------------------------------------------------------------------------------------
    public ActionPurchaserSorcererMana(int fireCost, int earthCost, int waterCost, ISorcererManaSystem manaSystem, Transform endPoint)
    {
        _fireCost = fireCost;
        _earthCost = earthCost;
        _waterCost = waterCost;
        _manaSystem = manaSystem;
        _endPoint = endPoint;
    }
    
    // -------------------------------------------------------------------------------------------------
    public bool CanAfford()
    {
        // Overspending bypasses the per-colour check entirely. E.g. costs 2/0/1 against mana 1/5/5
        // fail the comparison, but the method still returns true if AllowsOverspending is set.
        return (_fireCost <= _manaSystem.FireMana 
                && _earthCost <= _manaSystem.EarthMana
                && _waterCost <= _manaSystem.WaterMana)
                || (_manaSystem.AllowsOverspending);
    }

    // -------------------------------------------------------------------------------------------------
    public void PurchaseAction()
    {
        // A null end point falls back to (0, 0.1, 0), the same fallback the shadow mana purchaser
        // uses.
        Vector3 endVec = _endPoint == null ? new Vector3(0,0.1f,0) : _endPoint.position;
        // Each colour is spent even when its cost is zero, in the order fire, earth, water.
        _manaSystem.SpendFireMana(_fireCost, endVec);
        _manaSystem.SpendEarthMana(_earthCost, endVec);
        _manaSystem.SpendWaterMana(_waterCost, endVec);
    }

    // -------------------------------------------------------------------------------------------------
    public void ReturnCost() {
        _manaSystem.AddFireMana(_fireCost);
        _manaSystem.AddEarthMana(_earthCost);
        _manaSystem.AddWaterMana(_waterCost);
    }
}
