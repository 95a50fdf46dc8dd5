/*
 * Shows a mana source's total and latest change, and launches doobers that fly into or out of the
 * mana image, with an optional sound callback.
 */
using UnityEngine;
using System;

/// <summary>
/// Visual representation of a mana source.
/// </summary>
public class ManaSourceVisuals : MonoBehaviour, IManaSourceVisuals
{
	#region Fields

	#region Public

	public TextMesh _manaNumber;
	public UIManaDelta _delta;
	public GameObject _manaImage;
	public GameObject _doober;

	public string _sound = "Fire";

	#endregion

	#endregion
	
	#region Functions

	#region Public

	public void UpdateMana(int total)
	{
		_manaNumber.text = total.ToString();
	}
	
	public void AddMana(int delta)
	{
		_delta.SetDelta(delta);
	}
	
	public void CreateDoober(Vector2 startPosition, bool playSound, Vector3 endPosition = new Vector3())
	{
		// The default zero end makes the doober fly from startPosition into the mana image; any
		// other end makes it fly from the image to that end, so a real target at the origin reads
		// as default.
		if(endPosition == Vector3.zero)
		{
			endPosition = _manaImage.transform.position;
		}
		else
		{
			startPosition = _manaImage.transform.position;
		}
		GameObject go = Instantiate(_doober) as GameObject;
		// The start takes this object's z so the doober keeps the visuals' depth.
		DooberManager.Instance.CreateDoober(go, 
		                                    new Vector3(startPosition.x, startPosition.y, transform.position.z),
		                                    endPosition,
		                                    (playSound ? new Action(delegate() { SFXAudioManager.Instance.Play(_sound); }) : Nothing) );
	}

	/// <summary>
	/// Empty callback used when no sound is wanted.
	/// </summary>
	private void Nothing() { }
	
	#endregion
	
	#endregion
}
