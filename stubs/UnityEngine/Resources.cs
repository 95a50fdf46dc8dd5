// Stand-in for the Unity engine: Resources, which reads prefabs from JSON files at
// <build output>/Resources/<path>.json (the build copies src/Resources there). A prefab is an asset:
// kept once per path, outside the scene, and gets no messages until instantiated.
//
// File: { "name": "X", "active": true, "layer": 0, "position": [x, y, z], "rotation": [ex, ey, ez],
//         "scale": [x, y, z], "components": [ { "type": "TextMesh", "fields": { "text": "Hi" } } ],
//         "children": [ { ...same shape... } ] }     (position/rotation/scale are local; all keys optional)
// Types are found by simple name (game classes, UnityEngine classes). Field names are public fields
// (and, on engine classes, public settable properties such as "enabled" or "material"); an unknown name
// is an error naming the prefab. Values: numbers, strings, booleans, enum member names, arrays/lists,
// objects for [Serializable] classes, [x, y] / [x, y, z] / [r, g, b, a] / [x, y, w, h] for Vector2,
// Vector3, Color, Rect (a Quaternion takes Euler angles [x, y, z]); "@Path/In/Prefab" ("@" = the root)
// and "res:Other/Prefab" for a GameObject or a component (the field's type picks which); for a Material,
// Texture, AudioClip or GUISkin a string makes a blank asset of that name (the same one per name) and an
// object sets its fields, e.g. { "name": "Song", "_length": 90 } or { "color": [1, 0, 0, 1], "mainTexture": "Grass" }.
// Missing art is a blank placeholder: no JSON file gives a GameObject with a MeshRenderer; a public
// GameObject / engine component / Material / Texture field left unset gets a child (or asset) named after
// the field (a field holding one of the game's own scripts stays null), and unset arrays, lists and [Serializable] class fields become empty ones, as Unity's own are.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path)
		{
			GameObject prefab;
			if (_prefabs.TryGetValue(path, out prefab)) return prefab;
			bool wasBuilding = PlayerLoop._buildingAsset;
			PlayerLoop._buildingAsset = true;
			try
			{
				string file = Path.Combine(Root, path + ".json");
				string name = path.Substring(path.LastIndexOf('/') + 1);
				if (!File.Exists(file))
				{
					prefab = new GameObject(name);
					prefab.AddComponent<MeshRenderer>();
					return _prefabs[path] = prefab;
				}
				using (JsonDocument json = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
				{
					List<KeyValuePair<Component, JsonElement>> fields = new List<KeyValuePair<Component, JsonElement>>();
					prefab = Build(json.RootElement, name, fields, path);
					_prefabs[path] = prefab;
					try
					{
						foreach (KeyValuePair<Component, JsonElement> pair in fields)
						{
							foreach (JsonProperty field in pair.Value.EnumerateObject()) Set(pair.Key, field.Name, field.Value, prefab, path);
						}
					}
					catch (Exception) { _prefabs.Remove(path); throw; }
					List<Component> all = new List<Component>();
					PlayerLoop.Walk(prefab, go => all.AddRange(go._components));
					foreach (Component c in all) Placeholders(c, 0);
					return prefab;
				}
			}
			finally { PlayerLoop._buildingAsset = wasBuilding; }
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static Object[] LoadAll(string path, Type systemTypeType)
		{
			List<Object> found = new List<Object>();
			string folder = Path.Combine(Root, path);
			if (!Directory.Exists(folder)) return found.ToArray();
			List<string> paths = new List<string>();
			foreach (string file in Directory.GetFiles(folder, "*.json", SearchOption.AllDirectories))
			{
				paths.Add(Path.GetRelativePath(Root, file).Replace('\\', '/').Replace(".json", ""));
			}
			paths.Sort((a, b) => string.CompareOrdinal(a.Substring(a.LastIndexOf('/') + 1), b.Substring(b.LastIndexOf('/') + 1)));
			foreach (string p in paths)
			{
				GameObject prefab = (GameObject)Load(p);
				Object wanted = systemTypeType.IsInstanceOfType(prefab) ? prefab : prefab.GetComponent(systemTypeType);
				if (wanted != null) found.Add(wanted);
			}
			return found.ToArray();
		}

		static GameObject Build(JsonElement json, string name, List<KeyValuePair<Component, JsonElement>> fields, string path)
		{
			JsonElement value;
			GameObject go = new GameObject(json.TryGetProperty("name", out value) ? value.GetString() : name);
			if (json.TryGetProperty("active", out value)) go._activeSelf = value.GetBoolean();
			if (json.TryGetProperty("layer", out value)) go.layer = value.GetInt32();
			if (json.TryGetProperty("position", out value)) go.transform.localPosition = (Vector3)Convert(value, typeof(Vector3), go, path);
			if (json.TryGetProperty("rotation", out value)) go.transform.localRotation = (Quaternion)Convert(value, typeof(Quaternion), go, path);
			if (json.TryGetProperty("scale", out value)) go.transform.localScale = (Vector3)Convert(value, typeof(Vector3), go, path);
			if (json.TryGetProperty("components", out value))
			{
				List<Component> required = new List<Component>();
				foreach (JsonElement entry in value.EnumerateArray())
				{
					Type type = FindType(entry.GetProperty("type").GetString(), path);
					// A component that an earlier [RequireComponent] already added is that one, not a second.
					Component c = type == typeof(Transform) ? go.transform : required.Find(r => r.GetType() == type);
					if (c != null) required.Remove(c);
					else
					{
						int count = go._components.Count;
						c = go.AddComponent(type);
						required.AddRange(go._components.GetRange(count, go._components.Count - count - 1));
					}
					JsonElement f;
					if (entry.TryGetProperty("fields", out f)) fields.Add(new KeyValuePair<Component, JsonElement>(c, f));
				}
			}
			if (json.TryGetProperty("children", out value))
			{
				foreach (JsonElement child in value.EnumerateArray())
				{
					Transform t = Build(child, "GameObject", fields, path).transform;
					t._parent = go.transform;
					go.transform._children.Add(t);
				}
			}
			return go;
		}

		static Type FindType(string name, string path)
		{
			Type type;
			if (!_types.TryGetValue(name, out type))
			{
				// Index every component class by simple name; the game's assembly may not be loaded yet
				// when a test asks for a prefab first, so referenced assemblies are loaded too.
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					foreach (AssemblyName r in a.GetReferencedAssemblies())
						try { Assembly.Load(r); } catch (Exception) { }
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
					foreach (Type t in types)
					{
						if (t != null && typeof(Component).IsAssignableFrom(t) && (t.Namespace == null || t.Namespace == "UnityEngine")) _types[t.Name] = t;
					}
				}
				if (!_types.TryGetValue(name, out type)) throw new Exception("Prefab '" + path + "': no component class '" + name + "'");
			}
			return type;
		}

		static void Set(object target, string name, JsonElement value, GameObject root, string path)
		{
			Type type = target.GetType();
			FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public);
			if (field != null)
			{
				field.SetValue(target, Convert(value, field.FieldType, root, path));
				return;
			}
			PropertyInfo property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
			if (property != null && property.CanWrite && Serializer.IsEngineType(property.DeclaringType))
			{
				property.SetValue(target, Convert(value, property.PropertyType, root, path));
				return;
			}
			throw new Exception("Prefab '" + path + "': " + type.Name + " has no field '" + name + "'");
		}

		static object Convert(JsonElement json, Type type, GameObject root, string path)
		{
			if (json.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type == typeof(string)) return json.GetString();
			if (type == typeof(bool)) return json.GetBoolean();
			if (type.IsEnum) return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt32());
			if (type.IsPrimitive) return System.Convert.ChangeType(json.GetDouble(), type, System.Globalization.CultureInfo.InvariantCulture);
			if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color) || type == typeof(Rect) || type == typeof(Quaternion))
			{
				List<float> n = new List<float>();
				foreach (JsonElement e in json.EnumerateArray()) n.Add(e.GetSingle());
				while (n.Count < 4) n.Add(type == typeof(Color) ? 1 : 0);
				if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
				if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
				if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n[3]);
				if (type == typeof(Rect)) return new Rect(n[0], n[1], n[2], n[3]);
				return Quaternion.Euler(n[0], n[1], n[2]);
			}
			if (type.IsArray || Serializer.IsList(type))
			{
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				List<object> items = new List<object>();
				foreach (JsonElement e in json.EnumerateArray()) items.Add(Convert(e, element, root, path));
				System.Collections.IList list = type.IsArray ? (System.Collections.IList)Array.CreateInstance(element, items.Count) : (System.Collections.IList)Activator.CreateInstance(type);
				for (int i = 0; i < items.Count; i++)
				{
					if (type.IsArray) list[i] = items[i]; else list.Add(items[i]);
				}
				return list;
			}
			if (typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type))
			{
				string reference = json.GetString();
				GameObject go = reference.StartsWith("res:") ? (GameObject)Load(reference.Substring(4))
					: reference.StartsWith("@") ? PlayerLoop.FindBelow(root, reference.Substring(1)) : null;
				if (go == null) throw new Exception("Prefab '" + path + "': no object '" + reference + "' (use \"@Path\" or \"res:Path\")");
				if (type == typeof(GameObject)) return go;
				Component c = go.GetComponent(type);
				if (c == null) throw new Exception("Prefab '" + path + "': '" + reference + "' has no " + type.Name);
				return c;
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				Type made = type == typeof(Texture) ? typeof(Texture2D) : type;
				if (json.ValueKind == JsonValueKind.String)
				{
					Object asset;
					string key = made.Name + ":" + json.GetString();
					if (!_assets.TryGetValue(key, out asset))
					{
						asset = (Object)Serializer.New(made);
						asset.name = json.GetString();
						_assets[key] = asset;
					}
					return asset;
				}
				return FromObject(json, made, root, path);
			}
			if (json.ValueKind == JsonValueKind.Object && Serializer.IsSerializable(type)) return FromObject(json, type, root, path);
			throw new Exception("Prefab '" + path + "': cannot make a " + type.Name + " from " + json.GetRawText());
		}

		static object FromObject(JsonElement json, Type type, GameObject root, string path)
		{
			object made = Serializer.New(type);
			foreach (JsonProperty field in json.EnumerateObject()) Set(made, field.Name, field.Value, root, path);
			return made;
		}

		static void Placeholders(Component component, int depth)
		{
			if (Serializer.IsEngineType(component.GetType())) return;
			foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(component) != null || !Serializer.IsSerializable(f.FieldType)) continue;
				Type type = f.FieldType;
				object blank = null;
				if (type == typeof(Material)) blank = new Material { name = f.Name };
				else if (type == typeof(Texture) || type == typeof(Texture2D)) blank = new Texture2D { name = f.Name };
				else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
				{
					Type made = GameObject.Concrete(type);
					// Only art: engine and art-package components; a game script field left unset stays null.
					if (made.IsAbstract || made.Assembly != typeof(Component).Assembly || made == typeof(Component) || made == typeof(Behaviour) || made == typeof(MonoBehaviour)) continue;
					GameObject child = new GameObject(f.Name);
					child.transform._parent = component.transform;
					component.transform._children.Add(child.transform);
					Component added = type == typeof(GameObject) || type == typeof(Transform) ? null : child.AddComponent(made);
					if (child.GetComponent<Renderer>() == null) child.AddComponent<MeshRenderer>();
					blank = type == typeof(GameObject) ? child : type == typeof(Transform) ? child.transform : (object)added;
					if (added != null && depth < 2) Placeholders(added, depth + 1);
				}
				else if (!typeof(Object).IsAssignableFrom(type)) blank = Serializer.Copy(null, type, new Dictionary<Object, Object>(), 0);
				if (blank != null) f.SetValue(component, blank);
			}
		}
	}
}
