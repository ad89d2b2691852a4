// Stand-in for the Unity engine's plain types and services (not Unity itself): maths, time, input, prefs, scenes,
// camera, sprites, 2D physics, audio and the social platform, with only the members the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public static readonly Vector2 zero = new Vector2 (0, 0);

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 one = new Vector3 (1, 1, 1), up = new Vector3 (0, 1, 0);

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator * (Vector3 v, float f)
		{
			return new Vector3 (v.x * f, v.y * f, v.z * f);
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion ();
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public static class Mathf
	{
		public static float Sin (float f)
		{
			return (float)Math.Sin (f);
		}

		public static float Pow (float f, float p)
		{
			return (float)Math.Pow (f, p);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}

		/// <summary>
		/// NextDouble stays below 1, so max is never returned, whereas Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range (float min, float max)
		{
			return min + (float)random.NextDouble () * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message ?? "Null");
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed here, whereas Unity reports the device's resolution.
		/// </summary>
		public static int width = 480, height = 800;
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		internal static KeyCode? keyDown;

		public static int touchCount { get { return touches.Length; } }

		public static bool GetKeyDown (KeyCode key)
		{
			return keyDown == key;
		}
	}

	// Kept in a small text file, one "key=value" a line, at the path the start gives.
	public static class PlayerPrefs
	{
		public static string path;
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				return values = values ?? (File.Exists (path) ? File.ReadAllLines (path).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ());
			}
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return Values.TryGetValue (key, out int value) ? value : defaultValue;
		}

		/// <summary>
		/// Rewrites the whole file on every call, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetInt (string key, int value)
		{
			Values [key] = value;
			File.WriteAllLines (path, Values.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static int loadedLevel { get { return Host.scene; } }

		public static string loadedLevelName { get { return Host.scenes [Host.scene].name; } }

		public static void LoadLevel (int index)
		{
			Host.pending = index;
		}

		public static void LoadLevel (string name)
		{
			LoadLevel (Host.scenes.FindIndex (s => s.name == name));
		}
	}

	public class Camera : Component
	{
		public float orthographicSize = 5;
		public Rect rect;

		public static Camera main { get { return GameObject.FindWithTag ("MainCamera")?.GetComponent<Camera> (); } }

		internal float unit { get { return 2 * orthographicSize / Screen.height; } }

		/// <summary>
		/// Returns z 0 whatever z is passed, whereas Unity reads the input z as a distance from the
		/// camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			return new Vector3 (transform.position.x + (position.x - Screen.width / 2f) * unit, transform.position.y + (position.y - Screen.height / 2f) * unit, 0);
		}
	}

	public class Sprite : Object
	{
		public Bounds bounds;

		public Sprite (string name, float width, float height)
		{
			this.name = name;
			bounds.size = new Vector3 (width, height, 0);
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class BoxCollider2D : Component
	{
		public Vector2 size = new Vector2 (1, 1);

		public bool OverlapPoint (Vector2 point)
		{
			// Tests size alone around the position and ignores scale, rotation and offset, which
			// Unity's collider accounts for.
			return Math.Abs (point.x - transform.position.x) <= size.x / 2 && Math.Abs (point.y - transform.position.y) <= size.y / 2;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip (string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	// Prints what plays, unless muted; time runs from the last Play.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop, mute;
		float playedAt = -1;

		public float time {
			get {
				float t = playedAt < 0 ? 0 : Host.clock - playedAt;
				return loop ? t % clip.length : Math.Min (t, clip.length);
			}
		}

		public void Play ()
		{
			playedAt = Host.clock;
			PlayOneShot (clip);
		}

		public void PlayOneShot (AudioClip clip, float volumeScale = 1)
		{
			if (!mute)
				Console.WriteLine ("[AudioSource] " + clip.name);
		}
	}

	public static class Social
	{
		public static ISocialPlatform Active;

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress (achievementID, progress, callback);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }

		void ReportScore (long score, string board, Action<bool> callback);

		void ReportProgress (string achievementID, double progress, Action<bool> callback);

		void ShowLeaderboardUI ();
	}

	public interface ILocalUser
	{
		void Authenticate (Action<bool> callback);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync (string sceneName)
		{
			// Unity loads over later frames and reports progress; here the scene is only queued,
			// and isDone turns true when the next Frame loads it.
			Application.LoadLevel (sceneName);
			return Host.loading = new AsyncOperation ();
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
	}
}
