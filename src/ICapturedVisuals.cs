/*
 * Shows and hides captured locations, adds each LocationStatus to the display and reports an x
 * position.
 */
using UnityEngine;

public interface ICapturedVisuals
{
	void Hide();
	void Show();

	float GetXPosition();
	
	void AddCapturedLocation(LocationStatus location);
}
