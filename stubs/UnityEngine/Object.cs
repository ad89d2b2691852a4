// Stand-in for the Unity engine's object model (not Unity itself): objects, components, messages by name, coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static T Instantiate<T> (T original) where T : Object
		{
			return Clone (original, null);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// The rotation argument is ignored here, unlike Unity, which applies it to the new
			// object.
			return Clone (original, position);
		}

		// Copies the whole hierarchy; a reference that points inside the original points inside the copy.
		static T Clone<T> (T original, Vector3? position) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object> ();
			int before = Host.live.Count;
			GameObject copy = Copy (source, null, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue)
				copy.transform.position = position.Value;
			foreach (Component c in map.Values.OfType<Component> ())
				for (System.Type t = c.GetType (); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue (c);
						if (value is Object o && map.TryGetValue (o, out Object mapped))
							f.SetValue (c, mapped);
						else if (value is Object[] array) {
							var remapped = (Object[])array.Clone ();
							for (int i = 0; i < remapped.Length; i++)
								if (remapped [i] != null && map.TryGetValue (remapped [i], out mapped))
									remapped [i] = mapped;
							f.SetValue (c, remapped);
						}
					}
			Host.Wake (Host.live.Skip (before).ToList ());
			return (T)map [original];
		}

		static GameObject Copy (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject (source.name) { tag = source.tag, active = source.active };
			map [source] = go;
			map [source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.position = source.transform.position;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip (1)) {
				var copy = (Component)c.MemberwiseClone ();
				copy.Fresh ();
				go.components.Add (copy);
				map [c] = copy;
			}
			foreach (Transform child in source.transform.children)
				Copy (child.gameObject, go.transform, map);
			return go;
		}

		public static void Destroy (GameObject obj)
		{
			Host.doomed.Add (obj);
		}

		public static void DestroyImmediate (GameObject obj)
		{
			Host.Remove (obj);
		}

		public static void DontDestroyOnLoad (GameObject target)
		{
			target.kept = true;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return Host.live.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).FirstOrDefault ();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, kept, destroyed;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Host.live.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }

		internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			// This only sets the flag and calls no OnEnable or OnDisable, unlike Unity, which
			// sends those messages to the object's scripts.
			active = value;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public void SendMessage (string methodName, object value = null)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ())
				Host.Call (b, methodName, value);
		}

		public static GameObject FindWithTag (string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return Host.live.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindWithTag (tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			var found = new List<T> ();
			Collect (transform, found);
			return found.ToArray ();
		}

		static void Collect<T> (Transform t, List<T> found)
		{
			if (!t.gameObject.active)
				return;
			found.AddRange (t.gameObject.components.OfType<T> ());
			foreach (Transform child in t.children)
				Collect (child, found);
		}

		internal virtual void Fresh ()
		{
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// This is a plain field, so moving a parent does not move its children, unlike Unity,
		/// where position is world space and follows the parent.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public void Translate (Vector3 translation)
		{
			// This adds the vector along world axes, unlike Unity, whose default moves along the
			// object's local axes.
			position = position + translation;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		internal List<Routine> routines = new List<Routine> ();

		internal override void Fresh ()
		{
			awoken = started = false;
			routines = new List<Routine> ();
		}

		// Runs the named IEnumerator method at once, up to its first yield.
		public void StartCoroutine (string methodName)
		{
			var routine = new Routine { name = methodName, body = (IEnumerator)Host.Call (this, methodName, null) };
			routines.Add (routine);
			if (routine.body == null || !routine.Step (0))
				routines.Remove (routine);
		}

		public void StopCoroutine (string methodName)
		{
			routines.RemoveAll (r => r.name == methodName);
		}

		public void StopAllCoroutines ()
		{
			routines.Clear ();
		}
	}

	class Routine
	{
		internal string name;
		internal IEnumerator body;
		object waiting;

		// false once the coroutine has ended
		internal bool Step (float deltaTime)
		{
			if (waiting is WaitForSeconds w && (w.left -= deltaTime) > 0 || waiting is AsyncOperation a && !a.isDone)
				return true;
			if (!body.MoveNext ())
				return false;
			waiting = body.Current;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float left;

		public WaitForSeconds (float seconds)
		{
			left = seconds;
		}
	}

	public class AsyncOperation
	{
		public bool isDone;
	}
}
