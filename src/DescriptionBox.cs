using UnityEngine;

public class DescriptionBox : MonoBehaviour {
	public int _width;
	public int _height;

	public string Description { get; set; }

	void Start()
	{
		// Placeholder text, only when no Description was set before the first frame.
		if (Description == null)
			Description = "Sample description because\nthis hasn't been filled in yet. Please fill\nit in with something better.";
	}

	void OnGUI()
	{
		// Draws the box at the bottom-right corner of the screen.
		GUI.Box(new Rect(Screen.width - _width, Screen.height - _height , _width, _height), Description);
	}
}
