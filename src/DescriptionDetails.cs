/*
 * Holds a title and description text for one object and builds the panel that shows them.
 * SetupForDisplay or SetupToOnlyDisplayTags must run first. They place a DescriptionVisuals panel
 * and a TagDescriptionHelper at the object named DescriptionAnchor, which Awake finds, and then
 * hide both. ReplaceTag uses that helper. Show positions the panel and reports an error if setup
 * has not run.
 */
using System.Collections.Generic;
using UnityEngine;

public class DescriptionDetails : MonoBehaviour
{
	public string _description;
	private string _updatedDescription = string.Empty;
	public string UpdatedDescription
	{
		get
		{
			return _updatedDescription;
		}
	}
	public string _title = "Title";

	private GameObject _descriptionAnchor;
	private DescriptionVisuals _descriptionVisuals;
	private TagDescriptionHelper _tagDescriptionHelper;

	private bool _invert;

	private int _width = 200;
	private int _height = 150;

	private Dictionary<string, string> _tagToReplacement = new Dictionary<string, string>();
	
	void Awake()
	{
		_descriptionAnchor = GameObject.Find("DescriptionAnchor");
		_updatedDescription = _description;
	}

	public void ReplaceTag(string tag, string replacement)
	{
		// Rebuilding from the raw _description each time re-applies every recorded replacement.
		// After ReplaceTag for "Armor" and then for "Focus", both substitutions are present.
		_updatedDescription = _description;

		_tagToReplacement[tag] = replacement;
		_tagDescriptionHelper.AddTag(tag);



		foreach(var kvp in _tagToReplacement)
		{
			// Only three forms are rewritten: "[tag]", the tag alone between two newlines, and the
			// tag after a space at a line end. For example, " Armor\n" in "gain 2 Armor\n"
			// matches, but a tag inside a sentence does not.
			_updatedDescription = _updatedDescription.Replace("[" + kvp.Key + "]", kvp.Value);

			_updatedDescription = _updatedDescription.Replace("\n" + kvp.Key + "\n", "\n" + kvp.Value + "\n");
			_updatedDescription = _updatedDescription.Replace(" " + kvp.Key + "\n", " " + kvp.Value + "\n");
		}
		
		UpdateDescriptionText();
	}

	public void SetupForDisplay()
	{
		if(_updatedDescription == null)
		{
			_updatedDescription = _description;
		}

		// GetDescriptionVisualsGO already assigns _descriptionVisuals and fills its text.
		GameObject descriptionVisualsGO = GetDescriptionVisualsGO("DescriptionVisuals");
		_descriptionVisuals = descriptionVisualsGO.GetComponent<DescriptionVisuals>();
		_descriptionVisuals.transform.parent = _descriptionAnchor.transform;
		_descriptionVisuals.transform.localPosition = new Vector3(0, 0, -200);

		// Tags start at the anchor's local position raised by 93% of the panel's y scale, so a
		// panel scaled 150 high puts them 139.5 above.
		_tagDescriptionHelper = new TagDescriptionHelper(_descriptionAnchor.transform.localPosition + new Vector3(0, _descriptionVisuals.transform.localScale.y * 0.93f, 0), _descriptionVisuals.transform); 
		Hide();

	}

	GameObject GetDescriptionVisualsGO(string prefabName)
	{
		GameObject descriptionVisualsGO = Instantiate(Resources.Load("Prefabs/" + prefabName)) as GameObject;
		_descriptionVisuals = descriptionVisualsGO.GetComponent<DescriptionVisuals>();

		UpdateDescriptionText();
		return _descriptionVisuals.gameObject;
	}

	void UpdateDescriptionText()
	{
		if(_descriptionVisuals != null)
		{
			_descriptionVisuals.Setup(_title, _updatedDescription);
		}
	}

	public GameObject GetDescriptionAsTag()
	{
		return GetDescriptionVisualsGO("TagDescription");
	}

	public void Show(Vector3 atPosition = default(Vector3))
	{
		if(_descriptionVisuals != null)
		{
			_descriptionVisuals.Show();
			_tagDescriptionHelper.Show();

			// A zero vector means no position was given, so a panel cannot be placed exactly at
			// the world origin this way.
			if(atPosition != Vector3.zero)
			{
				if(_invert)
				{
					// When inverted, the panel drops by the total tag height so that the tags fit
					// above it.
					_descriptionVisuals.transform.position = atPosition + new Vector3(0, -_tagDescriptionHelper.GetHeightOfTags(), 0);
				}
				else
				{
					_descriptionVisuals.transform.position = atPosition;
				}
			}
			else
			{
				if(_invert)
				{
					_descriptionVisuals.transform.localPosition = new Vector3(0, -_tagDescriptionHelper.GetHeightOfTags(), -200);
				}
				else
				{
					_descriptionVisuals.transform.localPosition = new Vector3(0, 0, -200);
				}
			}

		}
		else
		{
			Debug.LogError("Trying to show uninitiated visuals. Make sure to call SetupForDisplay before calling Show.");
		}
	}

	public void Hide()
	{
		if(_descriptionVisuals != null)
		{
			_descriptionVisuals.Hide();
			_tagDescriptionHelper.Hide();
		}
	}

	void OnDestroy()
	{
		if(_descriptionVisuals != null)
		{
			// The panel lives under the anchor rather than under this object, so it is destroyed
			// explicitly.
			Destroy(_descriptionVisuals.gameObject);
		}
	}

	public void SetupToOnlyDisplayTags()
	{
		GameObject go = new GameObject("EmptyDescription");
		go.transform.parent = _descriptionAnchor.transform;
		go.transform.localPosition = new Vector3(0, 0, -200);
		_descriptionVisuals = go.AddComponent<DescriptionVisuals>();

		// Setting parent keeps the world position, so the panel stays at the anchor placement but
		// now moves, and is destroyed, with this object.
		_descriptionVisuals.transform.parent = transform;
		
		_tagDescriptionHelper = new TagDescriptionHelper(_descriptionAnchor.transform.localPosition + new Vector3(0, -15, 0), _descriptionVisuals.transform); 
		Hide();
	}

	public void Invert()
	{
		_invert = true;
	}

	public void DisableInvert()
	{
		_invert = false;
	}
}
