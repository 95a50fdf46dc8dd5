/*
 * Shows the arcane count on a PercentBar. Init activates the bar, colours it and sets it to zero
 * out of the given maximum; each UpdateArcane then redraws the value against that stored maximum.
 */
using UnityEngine;

public class ArcaneVisualImpl : ArcaneVisuals {

    PercentBar _percentBar;
    int _max;

    // ------------------------------------------------------------------------------
    public ArcaneVisualImpl(PercentBar percentBar)
    {
        _percentBar = percentBar;
    }

    // ------------------------------------------------------------------------------
    public void Init(int max)
    {
        _max = max;
        _percentBar.gameObject.SetActive(true);
		_percentBar.Init(new Color(0.47058824f, 0.0f, 1f), new Color(0.1f, 0.1f, 0.1f, 1));
        _percentBar.SetPercent(0);
        _percentBar.SetValues(0, _max);
    }

    // ------------------------------------------------------------------------------
    public void UpdateArcane(int arcane) {
        // Uses the _max stored by Init, so Init must run first or the bar is drawn against 0.
        _percentBar.SetValues(arcane, _max);
    }
}
