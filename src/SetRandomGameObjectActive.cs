using UnityEngine;

//Sets a random gameobject from the options to active
public class SetRandomGameObjectActive : MonoBehaviour {
    public GameObject[] _options;    

	void Start () {
        // The int overload of Random.Range excludes the upper bound, so every index can be picked.
        // The other options are left untouched.
        _options[Random.Range(0, _options.Length)].SetActive(true);
	}
	
}
