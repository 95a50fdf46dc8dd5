// Stand-in for the Unity engine: GameObject, a named holder of components with an active state, found by
// name or by path ("UICamera/Black", "/UICamera").
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _asset;                 // a prefab loaded by Resources: not in the scene, gets no messages
		internal bool _dontDestroyOnLoad;
		readonly Transform _transform;
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			_asset = PlayerLoop._buildingAsset;
			if (!_asset) PlayerLoop._objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!_activeSelf || _destroyed) return false;
				Transform parent = _transform._parent;
				return parent == null ? !_asset : parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			_activeSelf = value;
			// Only Awake reaches newly active scripts; Unity also sends OnEnable on activation and
			// OnDisable on deactivation.
			if (value) PlayerLoop.AwakeHierarchy(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(require.m_Type0) == null) AddComponent(Concrete(require.m_Type0));
			}
			Component component = Attach(type);
			if (activeInHierarchy) PlayerLoop.Awake(component);
			return component;
		}
		internal Component Attach(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component._gameObject = this;
			_components.Add(component);
			return component;
		}
		internal static Type Concrete(Type type)
		{
			return type == typeof(Collider) ? typeof(BoxCollider) : type == typeof(Renderer) ? typeof(MeshRenderer) : type;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in _components) if (type.IsInstanceOfType(c) && !c._destroyed) return c;
			return null;
		}
		public T GetComponentInChildren<T>() where T : Component
		{
			foreach (T c in GetComponentsInChildren<T>()) return c;
			return null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			CollectActive(this, found);
			return found.ToArray();
		}
		static void CollectActive<T>(GameObject go, List<T> found) where T : Component
		{
			if (!go._activeSelf) return;
			foreach (Component c in go._components) if (c is T t && !c._destroyed) found.Add(t);
			foreach (Transform child in go._transform._children) CollectActive(child.gameObject, found);
		}

		/// <summary>The active object with this name, or at this path ("A/B" anywhere, "/A/B" from a root).</summary>
		public static GameObject Find(string name)
		{
			GameObject found = PlayerLoop.FindPath(name, false);
			return found != null && found.activeInHierarchy ? found : null;
		}
	}
}
