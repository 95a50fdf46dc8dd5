/// <summary>
/// Contract with only two members, Show and Hide, for a captured-location display.
/// </summary>
public interface ICapturedLocationManager
{
	void Show();
	void Hide();
}
