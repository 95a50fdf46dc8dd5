/*
 * Static visual helpers. CreateHighlightForArt clones a piece of art into a larger, tinted copy
 * parented to it. CreatePopupMessage and CreatePercentBar instantiate PrefabHolder prefabs at a
 * parent's position, parent them to it and copy its layer. SetHighlightMaterial must be called
 * before highlighting art that has a FilledSprite, because the highlight material is copied from
 * it.
 */
using UnityEngine;
using System.Collections.Generic;

public class VisualFactory
{
	private const float kDefaultHighlightSize = 1.2f;
	private static Material _highlightMaterial;

	public static void SetHighlightMaterial(Material m) {
		_highlightMaterial = m;
	}
	public static GameObject CreateHighlightForArt(GameObject art, Color color, float highlightSize = kDefaultHighlightSize)
	{
		// Clones the whole art; its children are then removed, so only the root object itself is
		// duplicated.
		GameObject highlight = Object.Instantiate(art, art.transform.position, art.transform.rotation) as GameObject;
		var children = new List<GameObject>();
		// Children go into a list before destroying; Object.Destroy takes effect at the end of the
		// frame, so they stay until then.
		foreach (Transform child in highlight.transform) children.Add(child.gameObject);
		children.ForEach(child => Object.Destroy(child));
		highlight.transform.parent = art.transform;
		highlight.transform.position = highlight.transform.position + new Vector3(0.0f, 0.0f, 0.1f);
		// Scale is now relative to the parent art, so the default 1.2 makes the copy 20% larger in
		// x and y.
		highlight.transform.localScale = new Vector3(highlightSize, highlightSize, 1.0f);

		// change the material of the filled sprite to show the highlight
		FilledSprite f = highlight.GetComponent<FilledSprite>();
		if (f != null) {
			// A new material for each highlight, so tinting one never changes another.
			Material m = new Material(_highlightMaterial);
			m.mainTexture = f.m_texture;
			m.color = color;
			f.m_referenceMaterial = m;

			MeshRenderer meshRend = highlight.GetComponent<MeshRenderer>();
			if (meshRend != null) {
				meshRend.material = m;
			}
		}

		return highlight;
	}
	
	public static void CreatePopupMessage(string message, Color messageColor, GameObject parent) {
		GameObject popupMessagePrefab = PrefabHolder.GetPopupMessagePrefab();
		GameObject popupMessage = Object.Instantiate(popupMessagePrefab, parent.transform.position, Quaternion.identity) as GameObject;
		popupMessage.transform.parent = parent.transform;
		popupMessage.layer = parent.layer;
		PopupMessage popupScript = popupMessage.GetComponent<PopupMessage>();
		popupScript.Init(message, messageColor);
	}
	
	public static PercentBar CreatePercentBar(Color activeColor, Color inactiveColor, GameObject parent, float defaultPercent) {
		GameObject prefab = PrefabHolder.GetPercentBarPrefab();
		GameObject percentBar = Object.Instantiate(prefab, parent.transform.position, Quaternion.identity) as GameObject;
		percentBar.transform.parent = parent.transform;
		
		// Only direct children get the layer; deeper descendants keep their own.
		foreach(Transform child in percentBar.transform) {
			child.gameObject.layer = parent.layer;
		}
		percentBar.layer = parent.layer;
		PercentBar percentBarScript = percentBar.GetComponent<PercentBar>();
		percentBarScript.Init(activeColor, inactiveColor);
		// The bar starts at defaultPercent.
		percentBarScript.SetPercent(defaultPercent);
		return percentBarScript;
	}
}
