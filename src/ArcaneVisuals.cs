/// <summary>
/// Display contract that is first given a maximum, then each new arcane value.
/// </summary>
public interface ArcaneVisuals {
	void Init(int max);
	void UpdateArcane(int arcane);
}
