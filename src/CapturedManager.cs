/*
 * Passes show, hide, x-position queries and new captured locations on to an ICapturedVisuals, and
 * registers itself with FactoryRegistrationManager when constructed.
 */
using UnityEngine;

public class CapturedManager
{
    private ICapturedVisuals _visuals;
    private SorcererUIManager _uiManager;

    public CapturedManager(ICapturedVisuals visuals, SorcererUIManager uiManager)
    {
        _visuals = visuals;
        FactoryRegistrationManager.RegisterCapturedManager(this);

        _uiManager = uiManager;
    }

    public void Hide()
    {
        _visuals.Hide();
    }

    public void Show()
    {
        _visuals.Show();
    }

    public float GetXPosition()
    {
        return _visuals.GetXPosition();
    }

    public void AddCapturedLocation(LocationStatus location)
    {
        _visuals.AddCapturedLocation(location);
    }
}
