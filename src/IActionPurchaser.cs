/// <summary>
/// Contract with an affordability check, a purchase step and a step that returns the cost.
/// </summary>
public interface IActionPurchaser
{
	bool CanAfford();
	void PurchaseAction();
	void ReturnCost();
}
