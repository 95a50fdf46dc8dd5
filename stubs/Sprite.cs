// Stand-in for the third-party sprite components the game uses: a Sprite tints its renderer's material,
// a FilledSprite also shows a texture on it.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class Sprite : MonoBehaviour
{
	public void SetTintColor(Color color)
	{
		renderer.material.color = color;
	}
}

public class FilledSprite : Sprite
{
	public Texture m_texture;
	public Material m_referenceMaterial;

	public Texture2D DisplayTexture
	{
		get { return m_texture as Texture2D; }
		set { m_texture = value; renderer.material.mainTexture = value; }
	}
}
