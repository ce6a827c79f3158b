// Stand-in for the Unity engine (UnityEngine): prefs, screen, time, input, GUI, resources, audio,
// particles, renderers, colliders and WWW requests that the game's scripts call, plain. Prefs live in
// memory; WWW makes a real HTTP request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static void SetString (string key, string value) { prefs[key] = value; }
		public static bool HasKey (string key) { return prefs.ContainsKey (key); }
		public static void DeleteAll () { prefs.Clear (); }

		public static int GetInt (string key)
		{
			object value;
			return prefs.TryGetValue (key, out value) && value is int ? (int)value : 0;
		}

		public static string GetString (string key, string defaultValue = "")
		{
			object value;
			return prefs.TryGetValue (key, out value) && value is string ? (string)value : defaultValue;
		}
	}

	public static class Screen
	{
		public static int width, height;
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/60 second, so every Host.Frame advances time equally, unlike Unity, where
		/// deltaTime is the measured frame time.
		/// </summary>
		public static float deltaTime = 1f / 60;
		public static float time;
	}

	public enum RuntimePlatform { LinuxPlayer, WindowsEditor, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static List<Touch> touches = new List<Touch> ();
		internal static Dictionary<string, float> axes = new Dictionary<string, float> ();
		internal static HashSet<string> buttons = new HashSet<string> (), down = new HashSet<string> ();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int index) { return touches[index]; }
		public static bool GetButton (string buttonName) { return buttons.Contains (buttonName); }
		public static bool GetButtonDown (string buttonName) { return down.Contains (buttonName); }

		/// <summary>
		/// An axis never fed gives 0 here, where Unity throws an ArgumentException for an axis not
		/// set up in its input settings.
		/// </summary>
		public static float GetAxis (string axisName)
		{
			float value;
			axes.TryGetValue (axisName, out value);
			return value;
		}
	}

	public class GUIStyle
	{
		public string name;
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	public static class GUI
	{
		internal static Vector2? click;

		public static bool Button (Rect position, string text)
		{
			return click.HasValue && position.Contains (click.Value);
		}

		public static bool Button (Rect position, string text, GUIStyle style)
		{
			return Button (position, text);
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;

		public bool HitTest (Vector2 screenPosition)
		{
			return pixelInset.Contains (screenPosition);
		}
	}

	public static class Resources
	{
		// Reads Resources/ beside the build. A skin is a text file, NAME.guiskin, one custom style a line.
		public static Object Load (string path)
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".guiskin");
			if (!File.Exists (file))
				return null;
			return new GUISkin { name = path, customStyles = File.ReadAllLines (file).Select (line => new GUIStyle { name = line }).ToArray () };
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1, spatialBlend;
		bool played;

		/// <summary>
		/// Play only marks the source; no audio is made and isPlaying stays true, where Unity's
		/// turns false once a non-looping clip ends.
		/// </summary>
		public void Play () { played = true; }
		public bool isPlaying { get { return played && enabled && gameObject.activeInHierarchy; } }
	}

	public class ParticleSystem : Component
	{
		public void Play () { isPlaying = true; }
		public bool isPlaying { get; private set; }
	}

	public class Renderer : Component
	{
		public Bounds bounds;
	}

	public class Collider : Component
	{
		public Bounds bounds;
	}

	public class MeshCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>> ();

		public void AddField (string fieldName, string value)
		{
			fields.Add (new KeyValuePair<string, string> (fieldName, value));
		}
	}

	// A GET, or a form POST; error is null on success, else the reason.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient ();
		readonly Task request;
		public string text, error;

		public WWW (string url) { request = Send (url, null); }
		public WWW (string url, WWWForm form) { request = Send (url, form); }
		public bool isDone { get { return request.IsCompleted; } }

		async Task Send (string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage response = form == null ? await client.GetAsync (url) : await client.PostAsync (url, new FormUrlEncodedContent (form.fields));
				text = await response.Content.ReadAsStringAsync ();
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}
}
