/*
 * Loads description prefabs from Resources at Descriptions/Description plus a name, instantiates
 * them and returns the prepared component, or null when no such prefab exists. A full description
 * is set up for display, while a tag-only one is set up to show just its tags. Either kind is then
 * scanned for the standard tag names. Each tag found is passed to DescriptionDetails.ReplaceTag
 * with the same-index entry of the replacement array, some of which add rich-text colour or bold.
 */
using UnityEngine;

public class DescriptionManager 
{
	private static string[] _standardTags = { "Ranged", "First Strike", "Instantaneous", "World Map", "Ambush", "Counter", "Armor", "Fire Mana", "Water Mana", "Earth Mana", "Focus" };
	/// <summary>
	/// This array must match _standardTags in length and order, because the two are paired by
	/// index; index 1 maps "First Strike" to its coloured form.
	/// </summary>
	private static string[] _standardTagReplacements = { "Ranged", "<color=#800080ff>First Strike</color>", "<color=#a52a2aff><b>Instantaneous</b></color>", "World Map", "Ambush", "Counter", "Armor", "<color=#ff0000ff>Fire Mana</color>", "<color=#0000ffff>Water Mana</color>", "<color=#006000ff>Earth Mana</color>", "<color=#a52a2aff><b>Focus</b></color>" };

	public static DescriptionDetails GetDescription(string description)
	{
		GameObject descriptionGO = GetDescriptionGO(description);
		if(descriptionGO != null)
		{
			return GetSetupDescriptionDetails(descriptionGO);
		}
		return null;
	}

	static GameObject GetDescriptionGO(string description)
	{
		GameObject descriptionGO = Resources.Load("Descriptions/Description" + description) as GameObject;
		if(descriptionGO != null)
		{
			return Object.Instantiate(descriptionGO) as GameObject;
		}

		return null;
	}

	static DescriptionDetails GetSetupDescriptionDetails(GameObject descriptionGO)
	{
		DescriptionDetails details = descriptionGO.GetComponent<DescriptionDetails>();
		details.SetupForDisplay();
		CheckForStandardTags(details);
		return details;
	}

	public static DescriptionVisuals GetDescriptionTag(string tag, GameObject parent)
	{
		GameObject descriptionGO = GetDescriptionGO(tag);
		if(descriptionGO != null)
		{
			return GetDescriptionTagVisualsFromGameObject(descriptionGO, parent);
		}

		return null;
	}

	static DescriptionVisuals GetDescriptionTagVisualsFromGameObject(GameObject go, GameObject parent)
	{
		DescriptionDetails detailsGo = go.GetComponent<DescriptionDetails>();
		// The instantiated description only supplies its texts; GetDescriptionAsTag builds a
		// separate TagDescription panel from them.
		GameObject descriptionVisualsGO = detailsGo.GetDescriptionAsTag();
		
		return descriptionVisualsGO.GetComponent<DescriptionVisuals>();
	}

	static void CheckForStandardTags(DescriptionDetails details)
	{
		for(int i = 0; i < _standardTags.Length; ++i)
		{
			CheckForTag(details, _standardTags[i], _standardTagReplacements[i]);
		}
	}

	static void CheckForTag(DescriptionDetails details, string tag, string replacement)
	{
		// Any occurrence triggers ReplaceTag, even one inside a longer word, though ReplaceTag
		// only rewrites bracketed or line-ending forms.
		int tagIndex = details._description.IndexOf(tag);
		if(tagIndex == -1)
		{
			return;
		}

		details.ReplaceTag(tag, replacement);
	}


	public static DescriptionDetails GetDescriptionWithOnlyTagsDisplaying(string description)
	{
		GameObject descriptionGO = GetDescriptionGO(description);
		if(descriptionGO != null)
		{
			return GetSetupDescriptionWithOnlyTagsDisplaying(descriptionGO);
		}
		return null;
	}
	
	static DescriptionDetails GetSetupDescriptionWithOnlyTagsDisplaying(GameObject descriptionGO)
	{
		DescriptionDetails details = descriptionGO.GetComponent<DescriptionDetails>();
		details.SetupToOnlyDisplayTags();
		CheckForStandardTags(details);
		return details;
	}
}
