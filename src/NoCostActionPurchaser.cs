using UnityEngine;

/// <summary>
/// Used for enemy actions that are always usable and cost nothing.
/// </summary>
public class NoCostActionPurchaser : IActionPurchaser {

	public bool CanAfford() {
		return true;
	}
	
	public void PurchaseAction() {
		// nothing to purchase
	}
	
	public void ReturnCost() {
		// no cost to return
	}
}
