/// <summary>
/// Turn categories with default int values 0 through 4.
/// </summary>
public enum TurnType {
	City,
	Player,
	NuetralNPC,
	Monster,
	Delayer
}
