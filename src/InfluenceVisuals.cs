/// <summary>
/// Influence-visuals implementation built around the sorcerer UI manager, used by InfluenceManager.
/// </summary>
public class InfluenceVisuals : IInfluenceVisuals
{
    SorcererUIManager _uiManager;

    public InfluenceVisuals(SorcererUIManager uiManager)
    {
        _uiManager = uiManager;
    }

    public void SetInfluence(int influence)
    {
    }
}
