/*
 * A Unity component that shows mana counts in TextMesh fields and change popups through
 * UIManaDelta. It also spawns doobers that fly between a point and each element's icon. A zero end
 * position means the doober flies from the given start to the icon; any other end makes it fly
 * from the icon to that end. The start keeps this component's z. An optional element sound is
 * passed to DooberManager as the doober's callback.
 */
using UnityEngine;

public class SorcererManaSystemVisuals : MonoBehaviour, ISorcererManaSystemVisuals
{
	public TextMesh _fireText;
	public TextMesh _earthText;
	public TextMesh _waterText;
	
	public UIManaDelta _fireDelta;
	public UIManaDelta _earthDelta;
	public UIManaDelta _waterDelta;
	
	public GameObject _fireImage;
	public GameObject _earthImage;
	public GameObject _waterImage;
	
	void Awake ()
	{
		// Every counter reads 0 until the first Update call.
		_fireText.text = 0.ToString();
		_earthText.text = 0.ToString();
		_waterText.text = 0.ToString();
	}
	
	public void UpdateFireMana (int mana)
	{
		_fireText.text = mana.ToString();
	}
	
	/// <summary>
	/// Zero deltas are skipped, so setting an already empty count to zero shows no popup.
	/// </summary>
	public void AddFireMana (int amount)
	{
		if (amount != 0)
			_fireDelta.SetDelta(amount);
	}
	
	public void UpdateEarthMana (int mana)
	{
		_earthText.text = mana.ToString();
	}
	
	public void AddEarthMana (int amount)
	{
		if (amount != 0)
			_earthDelta.SetDelta(amount);
	}

	public void UpdateWaterMana (int mana)
	{
		_waterText.text = mana.ToString();
	}
	
	public void AddWaterMana (int amount)
	{
		if (amount != 0)
			_waterDelta.SetDelta(amount);
	}
	
	/// <summary>
	/// Holds a prefab and two positions; Activate instantiates the prefab, adds a Doober and starts
	/// it between them.
	/// </summary>
	private class DooberSetup
	{
		private GameObject _dooberPrefab;
		private Vector3 _startPosition;
		private Vector3 _endPosition;
		
		public DooberSetup (GameObject prefab, Vector3 startPosition, Vector3 endPosition)
		{
			_dooberPrefab = prefab;
			_startPosition = startPosition;
			_endPosition = endPosition;
		}
		
		public void Activate()
		{
			GameObject dooberObject = MonoBehaviour.Instantiate(_dooberPrefab) as GameObject;
			Doober trueDoober = dooberObject.AddComponent<Doober>();
			trueDoober.ActivateDoober(_startPosition, _endPosition);
		}
	}
	
	/// <summary>
	/// Vector3.zero works as the "no end" marker, so an intended end at the world origin would be
	/// treated as a flight to the icon.
	/// </summary>
	public void CreateFireDoober (Vector2 startPosition, bool playSound, Vector3 endPosition = default(Vector3))
	{
		if (endPosition == Vector3.zero)
		{
			endPosition = _fireImage.transform.position;
		}
		else
		{
			startPosition = _fireImage.transform.position;
		}
		
		// The prefab is loaded and instantiated on every call; the callback plays the "Fire" sound
		// only when playSound is set.
		DooberManager.Instance.CreateDoober((MonoBehaviour.Instantiate(Resources.Load("UI/FireDoober")) as GameObject), 
											new Vector3(startPosition.x, startPosition.y, transform.position.z), 
											endPosition, 
											(playSound) ? () => SFXAudioManager.Instance.Play("Fire") : Nothing);
	}
	
	/// <summary>
	/// Used as the callback when sound is off, so DooberManager always receives a delegate.
	/// </summary>
	void Nothing ()
	{
		
	}
	
	public void CreateEarthDoober (Vector2 startPosition, bool playSound, Vector3 endPosition = default(Vector3))
	{
		if (endPosition == Vector3.zero)
		{
			endPosition = _earthImage.transform.position;
		}
		else
		{
			startPosition = _earthImage.transform.position;
		}
		DooberManager.Instance.CreateDoober((MonoBehaviour.Instantiate(Resources.Load("UI/EarthDoober")) as GameObject), 
											new Vector3(startPosition.x, startPosition.y, transform.position.z), 
											endPosition,
											(playSound) ? () => SFXAudioManager.Instance.Play("Earth") : Nothing);
	}
	
	public void CreateWaterDoober (Vector2 startPosition, bool playSound, Vector3 endPosition = default(Vector3))
	{
		
		if (endPosition == Vector3.zero)
		{
			endPosition = _waterImage.transform.position;
		}
		else
		{
			startPosition = _waterImage.transform.position;
		}
		DooberManager.Instance.CreateDoober((MonoBehaviour.Instantiate(Resources.Load("UI/WaterDoober")) as GameObject), 
											new Vector3(startPosition.x, startPosition.y, transform.position.z), 
											endPosition,
											(playSound) ? () => SFXAudioManager.Instance.Play("Water") : Nothing);
	}
}
