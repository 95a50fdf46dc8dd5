/// <summary>
/// An effect with an availability check and an Activate step.
/// </summary>
public interface IEventChoiceEffect
{
	void Activate();
	bool CanActivate();
}
