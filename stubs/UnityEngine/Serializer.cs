// Stand-in for the Unity engine: Unity's serialisation rules as Instantiate needs them. A clone gets new
// component instances (field initialisers run) with the serialised fields copied: public fields of
// serialisable types (engine types: all their fields but bookkeeping), references into the cloned
// hierarchy re-pointed, arrays, lists and [Serializable] classes copied rather than shared.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Serializer
	{
		static readonly Dictionary<Type, List<FieldInfo>> _fields = new Dictionary<Type, List<FieldInfo>>();

		internal static bool IsEngineType(Type type) { return type.Namespace == "UnityEngine"; }

		/// <summary>The fields Unity would save for this type.</summary>
		internal static List<FieldInfo> Fields(Type type)
		{
			List<FieldInfo> fields;
			if (_fields.TryGetValue(type, out fields)) return fields;
			fields = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// A private field on a game class is never copied here, since only public
					// fields pass unless the declaring type is an engine type; Unity also
					// serialises private fields marked [SerializeField], so such a field on a
					// clone keeps only its initialiser value in this stub.
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || IsEngineType(t)) && IsSerializable(f.FieldType)) fields.Add(f);
				}
			}
			return _fields[type] = fields;
		}

		internal static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
			if (IsList(t)) return IsElement(t.GetGenericArguments()[0]);
			if (t.IsValueType && IsEngineType(t)) return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface && !t.IsGenericType
				&& !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
		}
		static bool IsElement(Type t) { return !t.IsArray && !IsList(t) && IsSerializable(t); }
		internal static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		internal static object New(Type t)
		{
			return t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		/// <summary>A copy of a serialised value; as in Unity, a null array, list or [Serializable] class comes out empty.</summary>
		internal static object Copy(object value, Type t, Dictionary<Object, Object> map, int depth)
		{
			if (typeof(Object).IsAssignableFrom(t))
			{
				Object mapped;
				return value is Object o && map.TryGetValue(o, out mapped) ? mapped : value;
			}
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType && IsEngineType(t)) return value;
			if (t.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), source == null ? 0 : source.Length);
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Copy(source.GetValue(i), t.GetElementType(), map, depth), i);
				return copy;
			}
			if (IsList(t))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				if (value != null) foreach (object item in (IList)value) copy.Add(Copy(item, t.GetGenericArguments()[0], map, depth));
				return copy;
			}
			if (depth > 7) return null;
			object result = New(t);
			CopyFields(value ?? result, result, map, depth + 1);
			return result;
		}

		internal static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in Fields(target.GetType())) f.SetValue(target, Copy(f.GetValue(source), f.FieldType, map, depth));
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			if (source == null)
			{
				Object copy = (Object)New(original.GetType());
				CopyFields(original, copy, map, 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject root = CloneObject(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, 0);
			}
			root.name = source.name + "(Clone)";
			if (position.HasValue)
			{
				root.transform.localPosition = position.Value;
				root.transform.localRotation = rotation;
			}
			PlayerLoop.AwakeHierarchy(root);
			return original is Component ? map[original] : root;
		}

		static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name);
			clone._activeSelf = source._activeSelf;
			clone.layer = source.layer;
			map[source] = clone;
			map[source.transform] = clone.transform;
			foreach (Component c in source._components)
			{
				if (!(c is Transform) && !c._destroyed) map[c] = clone.Attach(c.GetType());
			}
			foreach (Transform child in source.transform._children)
			{
				if (child._destroyed) continue;
				Transform childClone = CloneObject(child.gameObject, map).transform;
				childClone._parent = clone.transform;
				clone.transform._children.Add(childClone);
			}
			return clone;
		}
	}
}
