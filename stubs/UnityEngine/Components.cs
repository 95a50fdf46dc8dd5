// Stand-in for the Unity engine: the component classes. MonoBehaviour gets its messages (Awake, Start,
// Update, ...) from PlayerLoop; renderers, colliders, text, cameras and audio only hold their values
// (AudioSource.Play writes one line so a run shows what played).
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject _gameObject;
		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public Renderer renderer { get { return _gameObject.renderer; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return _gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return _gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		/// <summary>
		/// Setting this sends no OnEnable or OnDisable, unlike Unity, which does; a disabled script
		/// here just gets no Start, Update, LateUpdate or OnGUI.
		/// </summary>
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool _awoken, _started;

		public void Invoke(string methodName, float time) { PlayerLoop.Invoke(this, methodName, time); }
		public Coroutine StartCoroutine(string methodName) { return PlayerLoop.StartCoroutine(this, methodName); }
		public void StopCoroutine(string methodName) { PlayerLoop.StopCoroutine(this, methodName); }
	}

	public class Renderer : Component
	{
		bool _enabled = true;
		Material _sharedMaterial;
		[NonSerialized] bool _ownMaterial;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		/// <summary>This renderer's own material: made on first access as a copy of the shared one (white if none).</summary>
		public Material material
		{
			get
			{
				if (!_ownMaterial)
				{
					_sharedMaterial = _sharedMaterial == null ? new Material() : new Material(_sharedMaterial);
					_ownMaterial = true;
				}
				return _sharedMaterial;
			}
			set { _sharedMaterial = value; _ownMaterial = true; }
		}
		internal Material shownMaterial { get { return _sharedMaterial; } }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		internal Vector3[] _positions = new Vector3[0];
		internal Color _startColor = Color.white, _endColor = Color.white;
		public void SetVertexCount(int count) { Array.Resize(ref _positions, count); }
		public void SetPosition(int index, Vector3 position) { _positions[index] = position; }
		public void SetColors(Color start, Color end) { _startColor = start; _endColor = end; }
	}

	public class Collider : Component
	{
		bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
	}

	public class BoxCollider : Collider { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>The enabled camera on the active object named "Main Camera" (a clone keeps the name, as
		/// Unity's clone keeps the tag); the one made last.</summary>
		public static Camera main
		{
			get
			{
				Camera main = null;
				foreach (GameObject go in PlayerLoop._objects)
				{
					if (go.name.Replace("(Clone)", "") != "Main Camera" || !go.activeInHierarchy) continue;
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled) main = camera;
				}
				return main;
			}
		}

		/// <summary>
		/// Both conversions treat every camera as orthographic, facing +z and unrotated; Unity also
		/// applies perspective and the camera's rotation.
		/// </summary>
		float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3(d.x / UnitsPerPixel + Screen.width / 2f, d.y / UnitsPerPixel + Screen.height / 2f, d.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) * UnitsPerPixel, c.y + (position.y - Screen.height / 2f) * UnitsPerPixel, c.z + position.z);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public void Play()
		{
			if (clip != null) Console.Out.WriteLine("[audio] play " + clip.name + " on " + gameObject.name);
		}
	}

	public class AudioListener : Behaviour { }

	/// <summary>
	/// Only the one-type form exists here; Unity's attribute also takes two or three types.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { internal Coroutine() { } }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}
}
