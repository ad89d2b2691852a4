// Stand-in for the Unity player (not Unity itself): the host's own controls, kept to this file:
// the scene list and loads, the frame loop, touches and keys, prefabs and the screen dump.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Host
	{
		public const float step = 0.02f;
		public static readonly List<(string name, Action build)> scenes = new List<(string, Action)> ();
		internal static readonly List<GameObject> live = new List<GameObject> (), doomed = new List<GameObject> ();
		internal static int scene = -1, pending = -1;
		internal static AsyncOperation loading;
		internal static float clock;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		// Finds the method by name on the runtime type, public or not, up through its base types, as Unity's messages do.
		internal static object Call (MonoBehaviour b, string name, object value)
		{
			if (!methods.TryGetValue ((b.GetType (), name), out MethodInfo m)) {
				for (Type t = b.GetType (); m == null && t != null; t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault (x => x.Name == name && x.GetParameters ().Length <= 1);
				methods [(b.GetType (), name)] = m;
			}
			if (m == null)
				return null;
			ParameterInfo[] p = m.GetParameters ();
			try {
				// A string argument is first converted to the method's parameter type, so "3"
				// becomes 3 for an int parameter, whereas Unity's messages pass the value
				// unchanged.
				return m.Invoke (b, p.Length == 0 ? null : new[] { value is string s ? Convert.ChangeType (s, p [0].ParameterType) : value });
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
				return null;
			}
		}

		internal static void Wake (List<GameObject> objects)
		{
			foreach (GameObject g in objects)
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToList ())
					if (!b.awoken && g.activeInHierarchy && !g.destroyed) {
						b.awoken = true;
						Call (b, "Awake", null);
					}
		}

		internal static void Remove (GameObject g)
		{
			g.destroyed = true;
			live.Remove (g);
			foreach (Transform child in g.transform.children.ToList ())
				Remove (child.gameObject);
		}

		static GameObject Root (GameObject g)
		{
			return g.transform.parent == null ? g : Root (g.transform.parent.gameObject);
		}

		// Every object not kept by DontDestroyOnLoad goes, then the scene's builder runs and its objects wake.
		public static void Load (int index)
		{
			pending = -1;
			foreach (GameObject g in live.Where (g => !Root (g).kept).ToList ())
				Remove (g);
			scene = index;
			scenes [index].build ();
			Wake (live.ToList ());
			if (loading != null)
				loading.isDone = true;
			loading = null;
		}

		// A template outside the scene: no messages, and no Find returns it.
		public static Transform Prefab (GameObject root)
		{
			Remove (root);
			return root.transform;
		}

		public static void Frame ()
		{
			Time.deltaTime = step * Time.timeScale;
			clock += step;
			Wake (live.ToList ());
			List<MonoBehaviour> all = live.SelectMany (g => g.components.OfType<MonoBehaviour> ()).Where (b => b.awoken).ToList ();
			Func<MonoBehaviour, bool> running = b => !b.gameObject.destroyed && b.gameObject.activeInHierarchy;
			foreach (MonoBehaviour b in all.Where (b => !b.started).ToList ())
				if (running (b)) {
					b.started = true;
					Call (b, "Start", null);
				}
			// FixedUpdate runs exactly once per Frame, whereas Unity may run it zero or several
			// times per frame to keep a fixed timestep.
			if (Time.timeScale != 0) {
				foreach (MonoBehaviour b in all)
					if (b.started && running (b))
						Call (b, "FixedUpdate", null);
				// Bodies move by velocity alone, with no gravity or collisions, unlike Unity's 2D
				// physics.
				foreach (Rigidbody2D body in live.Select (g => g.GetComponent<Rigidbody2D> ()).Where (r => r != null))
					body.transform.Translate ((Vector3)body.velocity * Time.deltaTime);
			}
			foreach (MonoBehaviour b in all)
				if (b.started && running (b))
					Call (b, "Update", null);
			foreach (MonoBehaviour b in all)
				foreach (Routine r in b.routines.ToList ())
					if (running (b) && b.routines.Contains (r) && !r.Step (Time.deltaTime))
						b.routines.Remove (r);
			Input.touches = new Touch[0];
			Input.keyDown = null;
			foreach (GameObject g in doomed)
				Remove (g);
			doomed.Clear ();
			if (pending >= 0)
				Load (pending);
		}

		public static void Touch (Vector2 position)
		{
			Input.touches = new[] { new Touch { position = position, phase = TouchPhase.Began } };
			Input.mousePosition = position;
		}

		public static void Key (KeyCode key)
		{
			Input.keyDown = key;
		}

		public static Vector2 ToScreen (Vector3 world)
		{
			Camera c = Camera.main;
			return new Vector2 ((world.x - c.transform.position.x) / c.unit + Screen.width / 2f, (world.y - c.transform.position.y) / c.unit + Screen.height / 2f);
		}

		static string Path (GameObject g)
		{
			return g.transform.parent == null ? g.name : Path (g.transform.parent.gameObject) + "/" + g.name;
		}

		public static GameObject Find (string name)
		{
			return live.FirstOrDefault (g => g.activeInHierarchy && (g.name == name || Path (g) == name));
		}

		public static string Show ()
		{
			var screen = new StringBuilder ("== " + scenes [scene].name + "\n");
			foreach (GameObject g in live.Where (g => g.activeInHierarchy)) {
				Sprite sprite = g.GetComponent<SpriteRenderer> ()?.sprite ?? g.GetComponent<UI.Image> ()?.sprite;
				Vector3 p = g.transform.position, s = g.transform.localScale;
				screen.Append ($"{Path (g)} {sprite?.name ?? "none"} ({p.x:0.00}, {p.y:0.00})");
				screen.AppendLine (s.x != 1 || s.y != 1 ? $" x({s.x:0.00}, {s.y:0.00})" : "");
			}
			return screen.ToString ();
		}
	}
}
