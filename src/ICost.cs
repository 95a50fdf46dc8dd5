/// <summary>
/// Minimal cost contract with two steps: check affordability, then purchase.
/// </summary>
public interface ICost
{
	bool CanAfford();
	void Purchase();
}
