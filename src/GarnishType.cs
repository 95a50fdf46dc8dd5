/// <summary>
/// Nine garnish kinds with None first, so a default-initialised GarnishType value reads None.
/// </summary>
public enum GarnishType
{
	None,
	Forest,
	Hill,
	City,
	Road,
	LumberjackHut,
	Farm,
	Mine,
	Evented
};
