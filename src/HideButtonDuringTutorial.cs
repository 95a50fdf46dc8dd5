using UnityEngine;

public class HideButtonDuringTutorial : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (SaveSystem.IsInTutorial()) {
			gameObject.SetActive(false);
		}
	}
	
}
