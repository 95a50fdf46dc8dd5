// Stand-in for the Unity engine: the player loop (stand-in only, not Unity API). It keeps the scene's
// objects, sends the messages (Awake, Start, Update, LateUpdate, OnGUI, OnMouse*, OnDestroy) by
// reflection, runs Invoke and coroutines, does end-of-frame destroys and level loads, and reads the text
// commands that stand in for the mouse:
//   wait S | click PATH | click X Y | hover PATH | hover X Y | down PATH | down X Y | up | gui LABEL | dump [PATH]
// PATH is "A/B" (found anywhere) or "/A/B" (from a root); "Name[i]" is the i-th (from 0) same-named sibling.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		class Invocation { public MonoBehaviour Owner; public string Method; public double Due; }
		class Routine { public MonoBehaviour Owner; public string Method; public IEnumerator Steps; public long Frame; public double Due; }

		internal static readonly List<GameObject> _objects = new List<GameObject>();
		internal static bool _buildingAsset;
		static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		static readonly List<Object> _toDestroy = new List<Object>();
		static readonly List<Invocation> _invocations = new List<Invocation>();
		static readonly List<Routine> _routines = new List<Routine>();
		static readonly List<KeyValuePair<GameObject, string>> _mouseEvents = new List<KeyValuePair<GameObject, string>>();
		static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
		static GameObject _hovered, _pressed;

		/// <summary>
		/// Game time moves a fixed 1/30 s per frame, so after 45 frames Now is 1.5; in Unity a
		/// frame's length varies.
		/// </summary>
		static double Now { get { return Time._frames / 30.0; } }

		#region Messages
		static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo method;
			if (_methods.TryGetValue((type, name), out method)) return method;
			for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			}
			return _methods[(type, name)] = method;
		}

		/// <summary>Calls the named method if the script has it; an exception is logged and the loop goes on, as in Unity.</summary>
		internal static object Send(Component target, string message)
		{
			MethodInfo method = FindMethod(target.GetType(), message);
			if (method == null) return null;
			try { return method.Invoke(target, null); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
			return null;
		}

		static void SendAll(GameObject go, string message)
		{
			foreach (Component c in go._components.ToArray()) if (c is MonoBehaviour && !c._destroyed) Send(c, message);
		}

		static bool Live(MonoBehaviour b) { return !b._destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static void Awake(Component component)
		{
			MonoBehaviour b = component as MonoBehaviour;
			if (b == null || b._awoken || b._destroyed) return;
			b._awoken = true;
			_behaviours.Add(b);
			Send(b, "Awake");
		}

		/// <summary>Awakes the not yet awoken scripts of an object that is now active, and of its children.</summary>
		internal static void AwakeHierarchy(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go._components.ToArray()) if (go.activeInHierarchy) Awake(c);
			foreach (Transform child in go.transform._children.ToArray()) AwakeHierarchy(child.gameObject);
		}

		static void SendToLive(string message)
		{
			foreach (MonoBehaviour b in _behaviours.ToArray()) if (b._started && Live(b)) Send(b, message);
		}
		#endregion

		#region Invoke, coroutines, destroy
		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			_invocations.Add(new Invocation { Owner = owner, Method = method, Due = Now + time });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string method)
		{
			IEnumerator steps = Send(owner, method) as IEnumerator;
			if (steps == null) return null;
			Routine routine = new Routine { Owner = owner, Method = method, Steps = steps };
			_routines.Add(routine);
			Step(routine);
			return new Coroutine();
		}

		static void Step(Routine routine)
		{
			bool more;
			try { more = routine.Steps.MoveNext(); }
			catch (Exception e) { Console.Error.WriteLine(e); more = false; }
			if (!more) { _routines.Remove(routine); return; }
			// Only a WaitForSeconds adds a delay; any other yielded value, a Coroutine included,
			// resumes the routine on the next frame, whereas Unity waits for a yielded Coroutine
			// to finish.
			WaitForSeconds wait = routine.Steps.Current as WaitForSeconds;
			routine.Frame = Time._frames + 1;
			routine.Due = wait == null ? 0 : Now + wait._seconds;
		}

		internal static void StopCoroutine(MonoBehaviour owner, string method)
		{
			_routines.RemoveAll(r => r.Owner == owner && r.Method == method);
		}

		internal static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// Destroying an asset is silently skipped here, where Unity refuses it with an error.
			if (obj == null || go != null && go._asset || _toDestroy.Contains(obj)) return;
			_toDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj._destroyed) return;
			// A Transform passed here matches no branch and is left as it is; Unity logs an error
			// for it instead.
			GameObject go = obj as GameObject;
			if (go != null)
			{
				Transform parent = go.transform._parent;
				if (parent != null) parent._children.Remove(go.transform);
				Walk(go, g => { foreach (Component c in g._components.ToArray()) SendOnDestroy(c); });
				Walk(go, g => { g._destroyed = true; foreach (Component c in g._components) c._destroyed = true; });
			}
			else if (obj is Component c && !(c is Transform))
			{
				SendOnDestroy(c);
				c._destroyed = true;
				c.gameObject._components.Remove(c);
			}
			else if (!(obj is Component)) obj._destroyed = true;
		}

		static void SendOnDestroy(Component c)
		{
			if (c is MonoBehaviour b && b._awoken && !b._destroyed) Send(b, "OnDestroy");
		}

		static void RemoveDestroyed()
		{
			_objects.RemoveAll(g => g._destroyed);
			_behaviours.RemoveAll(b => b._destroyed);
			_invocations.RemoveAll(i => i.Owner._destroyed);
			_routines.RemoveAll(r => r.Owner._destroyed);
		}

		internal static void Walk(GameObject go, Action<GameObject> action)
		{
			action(go);
			foreach (Transform child in go.transform._children.ToArray()) Walk(child.gameObject, action);
		}
		#endregion

		#region The loop
		/// <summary>Destroys every object (DontDestroyOnLoad ones too) and clears all pending work; time goes back to 0.</summary>
		public static void Reset()
		{
			for (int pass = 0; pass < 10 && _objects.Count > 0; pass++)
			{
				foreach (GameObject go in _objects.ToArray()) if (go.transform._parent == null) DestroyNow(go);
				RemoveDestroyed();
			}
			_objects.Clear();
			_behaviours.Clear();
			_toDestroy.Clear();
			_invocations.Clear();
			_routines.Clear();
			_mouseEvents.Clear();
			_hovered = _pressed = null;
			Application._pendingLevel = null;
			GUI._drawn.Clear();
			GUI._pressedLabel = null;
			GUI.skin = null;
			GUI.color = Color.white;
			Event.current.mousePosition = Vector2.zero;
			Time._frames = 0;
		}

		/// <summary>Runs one frame of 1/30 s.</summary>
		public static void Frame()
		{
			Time._frames++;
			for (bool started = true; started; )
			{
				started = false;
				foreach (MonoBehaviour b in _behaviours.ToArray())
				{
					if (b._started || !Live(b)) continue;
					b._started = started = true;
					Send(b, "Start");
				}
			}
			// No FixedUpdate is sent; Unity also calls it on its fixed timestep.
			SendToLive("Update");
			SendToLive("LateUpdate");

			List<Invocation> due = _invocations.FindAll(i => i.Due <= Now + 1e-6).OrderBy(i => i.Due).ToList();
			_invocations.RemoveAll(due.Contains);
			foreach (Invocation i in due) if (!i.Owner._destroyed) Send(i.Owner, i.Method);
			foreach (Routine r in _routines.ToArray())
			{
				if (!_routines.Contains(r)) continue;
				if (r.Owner._destroyed || !r.Owner.gameObject.activeInHierarchy) _routines.Remove(r);
				else if (Time._frames >= r.Frame && Now >= r.Due - 1e-6) Step(r);
			}

			GUI._drawn.Clear();
			// OnGUI runs once per frame here; Unity calls it several times a frame, once per GUI
			// event such as layout and repaint.
			SendToLive("OnGUI");

			// Mouse messages are sent after Update and OnGUI; in Unity they come in the input
			// phase before Update.
			foreach (KeyValuePair<GameObject, string> e in _mouseEvents.ToArray()) if (!e.Key._destroyed) SendAll(e.Key, e.Value);
			_mouseEvents.Clear();
			if (_hovered != null)
			{
				if (Clickable(_hovered)) SendAll(_hovered, "OnMouseOver");
				else
				{
					if (_hovered.activeInHierarchy) SendAll(_hovered, "OnMouseExit");
					_hovered = null;
				}
			}
			if (_pressed != null && _pressed.activeInHierarchy) SendAll(_pressed, "OnMouseDrag");

			while (_toDestroy.Count > 0)
			{
				Object[] batch = _toDestroy.ToArray();
				_toDestroy.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
			RemoveDestroyed();

			string level = Application._pendingLevel;
			if (level != null)
			{
				Application._pendingLevel = null;
				Action setup;
				if (!Application._scenes.TryGetValue(level, out setup))
				{
					Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been registered");
					return;
				}
				foreach (GameObject go in _objects.ToArray()) if (go.transform._parent == null && !go._dontDestroyOnLoad) DestroyNow(go);
				RemoveDestroyed();
				GUI._drawn.Clear();
				setup();
			}
		}

		/// <summary>Runs frames for this much game time.</summary>
		public static void Wait(float seconds)
		{
			for (int frames = (int)Math.Ceiling(seconds * 30 - 1e-3); frames > 0; frames--) Frame();
		}

		/// <summary>Application.LoadLevel, then frames until the scene is built.</summary>
		public static void LoadScene(string name)
		{
			Application.LoadLevel(name);
			while (Application._pendingLevel != null) Frame();
		}

		/// <summary>Runs the commands read from input until its end.</summary>
		public static void Run(TextReader input, TextWriter output)
		{
			string line;
			while ((line = input.ReadLine()) != null) Execute(line, output);
		}
		#endregion

		#region Commands
		/// <summary>Runs one command line; input commands (click, hover, down, up, gui) take one frame.</summary>
		public static void Execute(string commandLine, TextWriter output)
		{
			string line = commandLine.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return;
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
			try
			{
				GameObject target;
				switch (command)
				{
					case "wait":
						Wait(float.Parse(rest, CultureInfo.InvariantCulture));
						break;
					case "click":
					case "down":
						if ((target = Target(command, rest, output)) == null) break;
						_mouseEvents.Add(new KeyValuePair<GameObject, string>(target, "OnMouseDown"));
						if (command == "click") _mouseEvents.Add(new KeyValuePair<GameObject, string>(target, "OnMouseUp"));
						else _pressed = target;
						Frame();
						break;
					case "up":
						if (_pressed == null) { output.WriteLine("up: nothing is pressed"); break; }
						_mouseEvents.Add(new KeyValuePair<GameObject, string>(_pressed, "OnMouseUp"));
						_pressed = null;
						Frame();
						break;
					case "hover":
						if ((target = Target(command, rest, output)) == null) break;
						if (_hovered != null && _hovered != target) _mouseEvents.Add(new KeyValuePair<GameObject, string>(_hovered, "OnMouseExit"));
						if (_hovered != target) _mouseEvents.Add(new KeyValuePair<GameObject, string>(target, "OnMouseEnter"));
						_hovered = target;
						Frame();
						break;
					case "gui":
						GUI._pressedLabel = rest;
						GUI._pressHandled = false;
						Frame();
						if (!GUI._pressHandled) output.WriteLine("gui: no button \"" + rest + "\" was drawn");
						GUI._pressedLabel = null;
						break;
					case "dump":
						Dump(rest, output);
						break;
					default:
						output.WriteLine("unknown command: " + command);
						break;
				}
			}
			catch (Exception e)
			{
				output.WriteLine(command + ": " + e.Message);
				Console.Error.WriteLine(e);
			}
		}

		static bool Clickable(GameObject go)
		{
			if (go._destroyed || !go.activeInHierarchy) return false;
			foreach (Component c in go._components) if (c is Collider collider && collider.enabled) return true;
			return false;
		}

		/// <summary>The object a mouse command means, or null after saying why there is none.</summary>
		static GameObject Target(string command, string rest, TextWriter output)
		{
			string[] parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float x, y;
			GameObject target = null;
			if (parts.Length == 2 && float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				&& float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
			{
				// As Unity's ray from the camera: of the colliders whose box (its object's scale) holds the point,
				// the one nearest the cameras (lowest z), so a pop-up's blocker in front of the map takes the click;
				// of boxes at one depth, such as the map's overlapping ones, the one with the nearest centre.
				(float, float) best = (float.MaxValue, 0);
				foreach (GameObject go in _objects)
				{
					if (!Clickable(go)) continue;
					Vector3 p = go.transform.position, size = go.transform.lossyScale;
					(float, float) key = (p.z, (p.x - x) * (p.x - x) + (p.y - y) * (p.y - y));
					if (Math.Abs(p.x - x) * 2 <= Math.Abs(size.x) && Math.Abs(p.y - y) * 2 <= Math.Abs(size.y)
						&& key.CompareTo(best) < 0) { best = key; target = go; }
				}
				if (target == null) output.WriteLine(command + ": no active collider holds " + x + " " + y);
				else MouseAt(new Vector3(x, y, 0));
				return target;
			}
			target = FindPath(rest, true);
			string why = target == null ? "no object " + rest
				: !target.activeInHierarchy ? rest + " is not active"
				: !Clickable(target) ? rest + " has no enabled collider"
				: command == "click" && FindMethod(target, "OnMouseDown") == null && FindMethod(target, "OnMouseUp") == null ? "no script on " + rest + " takes a click"
				: null;
			if (why != null) { output.WriteLine(command + ": " + why); return null; }
			MouseAt(target.transform.position);
			return target;
		}

		static MethodInfo FindMethod(GameObject go, string name)
		{
			foreach (Component c in go._components) if (c is MonoBehaviour && FindMethod(c.GetType(), name) != null) return FindMethod(c.GetType(), name);
			return null;
		}

		static void MouseAt(Vector3 world)
		{
			Camera camera = Camera.main;
			Vector3 screen = camera != null ? camera.WorldToScreenPoint(world) : new Vector3(world.x * 80 + Screen.width / 2f, world.y * 80 + Screen.height / 2f, 0);
			Event.current.mousePosition = new Vector2(screen.x, Screen.height - screen.y);
		}
		#endregion

		#region Paths and dump
		static List<GameObject> Roots()
		{
			return _objects.FindAll(g => g.transform._parent == null);
		}

		static List<GameObject> Siblings(GameObject go)
		{
			Transform parent = go.transform._parent;
			if (parent == null) return go._asset ? new List<GameObject> { go } : Roots();
			return parent._children.ConvertAll(t => t.gameObject);
		}

		static bool Matches(GameObject go, string segment)
		{
			int index = -1;
			if (segment.EndsWith("]") && segment.LastIndexOf('[') > 0
				&& int.TryParse(segment.Substring(segment.LastIndexOf('[') + 1).TrimEnd(']'), out index))
			{
				segment = segment.Substring(0, segment.LastIndexOf('['));
			}
			if (go.name != segment) return false;
			return index < 0 || Siblings(go).FindAll(s => s.name == segment).IndexOf(go) == index;
		}

		static GameObject Descend(GameObject go, string[] segments, int from, bool includeInactive)
		{
			if (from == segments.Length) return go;
			foreach (Transform t in go.transform._children.ToArray())
			{
				GameObject child = t.gameObject;
				if (!includeInactive && !child._activeSelf || !Matches(child, segments[from])) continue;
				GameObject found = Descend(child, segments, from + 1, includeInactive);
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>The object at a path: "/A/B" from a root, "A/B" with A anywhere.</summary>
		internal static GameObject FindPath(string path, bool includeInactive)
		{
			string[] segments = path.Trim('/').Split('/');
			List<GameObject> roots = Roots();
			List<GameObject> candidates = new List<GameObject>();
			if (path.StartsWith("/")) candidates = roots;
			else foreach (GameObject root in roots) Walk(root, candidates.Add);
			foreach (GameObject go in candidates)
			{
				if (!includeInactive && !go.activeInHierarchy || !Matches(go, segments[0])) continue;
				GameObject found = Descend(go, segments, 1, includeInactive);
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>The object at a path below root ("" is root itself).</summary>
		internal static GameObject FindBelow(GameObject root, string path)
		{
			return path.Trim('/').Length == 0 ? root : Descend(root, path.Trim('/').Split('/'), 0, true);
		}

		internal static string Quote(string text)
		{
			return "\"" + (text ?? "").Replace("\r", "").Replace("\n", "\\n").Replace("\"", "\\\"") + "\"";
		}

		/// <summary>Path segments for a list of siblings: "Name", or "Name[i]" where names repeat.</summary>
		static List<string> Segments(List<GameObject> siblings)
		{
			Dictionary<string, int> count = new Dictionary<string, int>(), seen = new Dictionary<string, int>();
			foreach (GameObject go in siblings) count[go.name] = count.TryGetValue(go.name, out int n) ? n + 1 : 1;
			return siblings.ConvertAll(go =>
			{
				if (count[go.name] == 1) return go.name;
				seen[go.name] = seen.TryGetValue(go.name, out int i) ? i + 1 : 0;
				return go.name + "[" + seen[go.name] + "]";
			});
		}

		static string Segment(GameObject go) { List<GameObject> siblings = Siblings(go); return Segments(siblings)[siblings.IndexOf(go)]; }

		static void Dump(List<GameObject> siblings, string prefix, TextWriter output)
		{
			List<string> segments = Segments(siblings);
			for (int i = 0; i < siblings.Count; i++) Dump(siblings[i], prefix + segments[i], output);
		}

		static string F(float f) { return f.ToString("0.00", CultureInfo.InvariantCulture); }

		static void Dump(GameObject go, string path, TextWriter output)
		{
			if (!go._activeSelf) return;
			Vector3 p = go.transform.position;
			string line = path + " (" + F(p.x) + ", " + F(p.y) + ", " + F(p.z) + ")";
			foreach (Component c in go._components)
			{
				if (c is TextMesh text)
				{
					line += " text=" + Quote(text.text);
					if (!IsWhite(text.color)) line += " textcolor=" + text.color;
				}
				else if (c is Renderer renderer)
				{
					if (renderer is LineRenderer lr) line += " line=" + lr._positions.Length + " points linecolor=" + lr._startColor;
					Material m = renderer.shownMaterial;
					if (!renderer.enabled) line += " hidden";
					else if (m != null)
					{
						if (m.mainTexture != null) line += " tex=" + m.mainTexture.name;
						if (!IsWhite(m.color)) line += " color=" + m.color;
					}
				}
				else if (c is Collider collider && collider.enabled) line += " collider";
				else if (c is Camera camera && camera.enabled) line += " camera";
			}
			output.WriteLine(line);
			Dump(go.transform._children.ConvertAll(t => t.gameObject), path + "/", output);
		}

		static bool IsWhite(Color c) { return c.r == 1 && c.g == 1 && c.b == 1 && c.a == 1; }

		/// <summary>One line per active object under path (all roots if empty), then what OnGUI drew last.</summary>
		static void Dump(string path, TextWriter output)
		{
			if (path.Length == 0)
			{
				Dump(Roots(), "", output);
			}
			else
			{
				GameObject go = FindPath(path, true);
				if (go == null) output.WriteLine("dump: no object " + path);
				else if (!go.activeInHierarchy) output.WriteLine("dump: " + path + " is not active");
				else Dump(go, FullPath(go), output);
			}
			foreach (string drawn in GUI._drawn) output.WriteLine("gui " + drawn);
		}

		static string FullPath(GameObject go)
		{
			Transform parent = go.transform._parent;
			return (parent == null ? "" : FullPath(parent.gameObject) + "/") + Segment(go);
		}
		#endregion
	}
}
