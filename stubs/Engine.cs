// Stand-in for the Unity engine (UnityEngine): objects, components, the scene and its frame loop,
// plain, so that the game's scripts run outside Unity. Host is the entry that the start and the tests
// use to run frames and feed input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// Deferred: the object goes at the end of the frame and gets no more messages.
		public static void Destroy (Object obj)
		{
			obj.destroyed = true;
			Host.doomed.Add (obj);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : class
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			Host.invokes.Add ((this, methodName, Time.time + time));
		}

		public void CancelInvoke (string methodName)
		{
			Host.invokes.RemoveAll (i => i.target == this && i.method == methodName);
		}

		// Runs to the first yield now; a yielded WWW holds it until the request is done.
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				Host.coroutines.Add ((this, routine));
		}

		internal void Send (string message)
		{
			MethodInfo method = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null)
				method.Invoke (this, null);
		}

		internal bool live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		public Transform transform { get; private set; }
		public int layer;
		public bool activeSelf { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			Host.scene.Add (this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public static GameObject Find (string name)
		{
			return Host.scene.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.name = name;
			component.gameObject = this;
			components.Add (component);
			(component as MonoBehaviour)?.Send ("Awake");
			return component;
		}

		public T GetComponent<T> () where T : class
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> () where T : class
		{
			return Host.scene.Where (g => g.transform.IsChildOf (transform)).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}
	}

	// No hierarchy of positions: each transform holds its own world position and Euler angles.
	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Transform parent;
		Vector3 angles;

		public Vector3 eulerAngles
		{
			get { return angles; }
			set { angles = new Vector3 (Wrap (value.x), Wrap (value.y), Wrap (value.z)); }
		}

		public Vector3 forward
		{
			get
			{
				double x = angles.x * Math.PI / 180, y = angles.y * Math.PI / 180;
				return new Vector3 ((float)(Math.Cos (x) * Math.Sin (y)), (float)-Math.Sin (x), (float)(Math.Cos (x) * Math.Cos (y)));
			}
		}

		// Adds the angles; exact for a turn about one axis, which is how the scripts turn.
		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			eulerAngles = angles + new Vector3 (xAngle, yAngle, zAngle);
		}

		public void LookAt (Vector3 worldPosition)
		{
			Vector3 d = (worldPosition - position).normalized;
			eulerAngles = new Vector3 ((float)(-Math.Asin (d.y) * 180 / Math.PI), (float)(Math.Atan2 (d.x, d.z) * 180 / Math.PI), 0);
		}

		public bool IsChildOf (Transform parent)
		{
			return this == parent || (this.parent != null && this.parent.IsChildOf (parent));
		}

		static float Wrap (float angle)
		{
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}
	}

	public static class Host
	{
		internal static List<GameObject> scene = new List<GameObject> ();
		internal static List<Object> doomed = new List<Object> ();
		internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)> ();

		public static IEnumerable<GameObject> objects { get { return scene; } }

		// One frame: Start where due, Update, coroutines, due Invokes, OnGUI with this frame's click,
		// then the deferred Destroys; then touches age, the click and button presses clear, time moves on.
		public static void Frame ()
		{
			MonoBehaviour[] behaviours = scene.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToArray ();
			foreach (MonoBehaviour b in behaviours.Where (b => !b.started && b.live))
			{
				b.started = true;
				b.Send ("Start");
			}
			foreach (MonoBehaviour b in behaviours.Where (b => b.started))
				if (b.live) b.Send ("Update");
			foreach (var c in coroutines.ToArray ())
			{
				WWW www = c.routine.Current as WWW;
				if (www != null && !www.isDone) continue;
				if (c.owner.destroyed || !c.routine.MoveNext ()) coroutines.Remove (c);
			}
			var due = invokes.Where (i => i.time <= Time.time).ToArray ();
			invokes.RemoveAll (i => i.time <= Time.time);
			foreach (var i in due)
				if (!i.target.destroyed) i.target.Send (i.method);
			foreach (MonoBehaviour b in behaviours.Where (b => b.started))
				if (b.live) b.Send ("OnGUI");
			foreach (Object o in doomed)
			{
				if (o is Component) ((Component)o).gameObject.components.Remove ((Component)o);
				else scene.Remove (o as GameObject);
			}
			doomed.Clear ();
			Input.touches.RemoveAll (t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < Input.touches.Count; i++)
				Input.touches[i] = new Touch { fingerId = Input.touches[i].fingerId, position = Input.touches[i].position, phase = TouchPhase.Stationary };
			Input.down.Clear ();
			GUI.click = null;
			Time.time += Time.deltaTime;
		}

		// A finger at (x, y) pixels from the bottom left, moved by (dx, dy) this frame; it stays until it ends.
		public static void Touch (int fingerId, TouchPhase phase, float x, float y, float dx = 0, float dy = 0)
		{
			Input.touches.RemoveAll (t => t.fingerId == fingerId);
			Input.touches.Add (new Touch { fingerId = fingerId, phase = phase, position = new Vector2 (x, y), deltaPosition = new Vector2 (dx, dy) });
		}

		public static void Axis (string axisName, float value)
		{
			Input.axes[axisName] = value;
		}

		public static void Button (string buttonName, bool held)
		{
			if (held) Input.buttons.Add (buttonName);
			else Input.buttons.Remove (buttonName);
		}

		// Down this frame only.
		public static void Press (string buttonName)
		{
			Input.down.Add (buttonName);
		}

		// A click in GUI pixels from the top left, for this frame's OnGUI.
		public static void Click (float x, float y)
		{
			GUI.click = new Vector2 (x, y);
		}

		// An empty scene, no input, no prefs, time at zero.
		public static void Reset ()
		{
			scene.Clear ();
			doomed.Clear ();
			invokes.Clear ();
			coroutines.Clear ();
			Input.touches.Clear ();
			Input.axes.Clear ();
			Input.buttons.Clear ();
			Input.down.Clear ();
			PlayerPrefs.DeleteAll ();
			Time.time = 0;
		}
	}
}
