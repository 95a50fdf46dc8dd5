// Stand-in for the Unity engine: the base Object (destroyed objects compare equal to null, Destroy takes
// effect at the end of the frame, Instantiate clones a whole hierarchy) and the asset types, which only
// hold their values.
using System;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		[NonSerialized] internal bool _destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
		public static bool operator ==(Object x, Object y) { return IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y); }
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Serializer.Instantiate(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Serializer.Instantiate(original, position, rotation); }
		public static void Destroy(Object obj) { PlayerLoop.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go._dontDestroyOnLoad = true;
		}
	}

	public class ScriptableObject : Object { }
	public class GUISkin : ScriptableObject { internal GUISkin() { } }
	public class Texture : Object { internal Texture() { } }
	public class Texture2D : Texture
	{
		internal Texture2D() { }
		/// <summary>
		/// Width and height are ignored and the texture holds no pixels, unlike Unity, which
		/// allocates a texture of that size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		internal Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public class AudioClip : Object
	{
		public float _length;
		internal AudioClip() { }
		public float length { get { return _length; } }
	}
}
