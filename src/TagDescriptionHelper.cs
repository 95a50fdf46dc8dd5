using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The tag descriptions shown with a description: each tag's own description, loaded as a tag,
/// stacked upwards from the anchor position (an offset from the parent) and moving with the parent.
/// </summary>
public class TagDescriptionHelper
{
	private Vector3 _anchorPosition;
	private Transform _parent;
	private List<DescriptionVisuals> _tags = new List<DescriptionVisuals>();
	private float _height;

	public TagDescriptionHelper(Vector3 anchorPosition, Transform parent)
	{
		_anchorPosition = anchorPosition;
		_parent = parent;
	}

	/// <summary>
	/// A tag with no description prefab ("Descriptions/Description" + tag) is skipped.
	/// </summary>
	public void AddTag(string tag)
	{
		DescriptionVisuals tagVisuals = DescriptionManager.GetDescriptionTag(tag, _parent.gameObject);
		if(tagVisuals == null)
			return;

		float tagHeight = tagVisuals.transform.localScale.y;
		tagVisuals.transform.parent = _parent;
		tagVisuals.transform.position = _parent.position + _anchorPosition + new Vector3(0, _height, 0);
		_height += tagHeight;
		_tags.Add(tagVisuals);
	}

	public float GetHeightOfTags()
	{
		return _height;
	}

	public void Show()
	{
		foreach(DescriptionVisuals tag in _tags)
		{
			tag.Show();
		}
	}

	public void Hide()
	{
		foreach(DescriptionVisuals tag in _tags)
		{
			tag.Hide();
		}
	}
}
