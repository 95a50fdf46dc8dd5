/// <summary>
/// Three goods, Food, Iron and Wood; a default-initialised HumanGood value is Food.
/// </summary>
public enum HumanGood
{
	Food,
	Iron,
	Wood
};
