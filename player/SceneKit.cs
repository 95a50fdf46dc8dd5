using System;
using UnityEngine;

/// <summary>
/// The shapes the scene set-ups repeat. A root object starts inactive, so that its scripts (and its
/// children's) wake only when Activate is called, once their inspector fields are set.
/// </summary>
static class SceneKit
{
	public static GameObject Obj(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		if (parent == null) go.SetActive(false); else go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	public static GameObject Quad(string name, Transform parent, Vector3 localPosition, Vector3 scale, Color color)
	{
		GameObject go = Obj(name, parent, localPosition);
		go.transform.localScale = scale;
		go.AddComponent<MeshRenderer>().material.color = color;
		return go;
	}

	public static TextMesh Text(string name, Transform parent, Vector3 localPosition, string text)
	{
		TextMesh mesh = Obj(name, parent, localPosition).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	public static Camera Camera(string name, Vector3 position, float orthographicSize)
	{
		Camera camera = Obj(name, null, position).AddComponent<Camera>();
		camera.orthographicSize = orthographicSize;
		return camera;
	}

	/// <summary>The tile art: the tile prefab and one blank texture per art type, in enum order, named after it.</summary>
	public static TileCreator Tiles(Transform parent)
	{
		TileCreator creator = Obj("TileCreator", parent, Vector3.zero).AddComponent<TileCreator>();
		creator._tilePrefab = Load("Prefabs/Tile");
		creator._groundTextures = Textures(typeof(TileCreator.GroundTextureTypes));
		creator._level2Textures = Textures(typeof(TileCreator.Level2TextureTypes));
		return creator;
	}

	static Texture2D[] Textures(Type artTypes)
	{
		return Array.ConvertAll(Enum.GetNames(artTypes), name => new Texture2D(1, 1) { name = name });
	}

	public static GameObject Load(string path)
	{
		return Resources.Load(path) as GameObject;
	}

	/// <summary>
	/// The cameras that the game's scripts look for: "Main Camera" (Camera.main) with the child collider
	/// that pop-ups switch on to block clicks on the map behind them, "UICamera" with its "Black" cover,
	/// and the "DescriptionAnchor" that descriptions hang from. Returns Black.
	/// </summary>
	public static GameObject Cameras(Color black)
	{
		Camera main = Camera("Main Camera", new Vector3(0, 0, -300), 150);
		GameObject blocker = Obj("ClickBlocker", main.transform, new Vector3(0, 0, 250));
		blocker.transform.localScale = new Vector3(2000, 2000, 1);
		blocker.AddComponent<BoxCollider>().enabled = false;
		// The UI is laid out around the origin, on the UI layer.
		Camera ui = Camera("UICamera", new Vector3(0, 0, -1500), 200);
		GameObject cover = Quad("Black", ui.transform, new Vector3(0, 0, 600), new Vector3(700, 450, 1), black);
		ui.gameObject.layer = cover.layer = LayerMask.NameToLayer("UI");
		Activate(main, ui, Obj("DescriptionAnchor", null, Vector3.zero).transform);
		return cover;
	}

	public static void Activate(params Component[] roots)
	{
		foreach (Component root in roots) root.gameObject.SetActive(true);
	}
}
