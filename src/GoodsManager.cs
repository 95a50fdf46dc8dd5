using System.Collections.Generic;

/// <summary>
/// The stock of each good that buildings draw from and add to; every good starts at 0.
/// </summary>
public class GoodsManager
{
	private Dictionary<HumanGood, int> _quantities = new Dictionary<HumanGood, int>();

	public int GetQuantityOfGood(HumanGood good)
	{
		int quantity;
		_quantities.TryGetValue(good, out quantity);
		return quantity;
	}

	public void ConsumeGood(HumanGood good, int amount)
	{
		_quantities[good] = GetQuantityOfGood(good) - amount;
	}

	public void AddGood(HumanGood good, int amount)
	{
		_quantities[good] = GetQuantityOfGood(good) + amount;
	}
}
