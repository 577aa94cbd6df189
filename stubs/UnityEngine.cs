// Stand-in for the Unity engine (UnityEngine), which can't be had here: plain game objects,
// components, maths and saved prefs, and PlayerLoop, a frame loop that the host calls in place of
// Unity's player loop. Nothing is rendered, and physics is flat ground at y = 0.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public static T[] FindObjectsOfType<T>()
	{
		return PlayerLoop.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToArray ();
	}
}

public class GameObject : Object {
	public string name;
	public string tag = "Untagged";
	public readonly Transform transform;
	public bool activeSelf { get; private set; } = true;
	internal readonly List<Component> components = new List<Component> ();

	public GameObject(string name = "New Game Object")
	{
		this.name = name;
		PlayerLoop.objects.Add (this);
		transform = AddComponent<Transform> ();
	}

	public bool activeInHierarchy {
		get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
	}

	public void SetActive(bool value)
	{
		activeSelf = value;
	}

	public T AddComponent<T>() where T : Component
	{
		return (T)Add (typeof(T));
	}

	Component Add(Type type)
	{
		foreach (RequireComponent required in type.GetCustomAttributes (typeof(RequireComponent), true)) {
			if (!components.Any (required.type.IsInstanceOfType)) {
				Add (required.type);
			}
		}
		var component = (Component)Activator.CreateInstance (type, true);
		component.gameObject = this;
		components.Add (component);
		return component;
	}

	public T GetComponent<T>()
	{
		return components.OfType<T> ().FirstOrDefault ();
	}

	public static GameObject Find(string name)
	{
		return PlayerLoop.objects.FirstOrDefault (o => o.activeInHierarchy && o.name == name);
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }

	public T GetComponent<T>()
	{
		return gameObject.GetComponent<T> ();
	}
}

public class Behaviour : Component {
	public bool enabled = true;
	public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, started, live;

	public void StartCoroutine(IEnumerator routine)
	{
		PlayerLoop.Start (gameObject, this, routine);
	}

	public void StopAllCoroutines()
	{
		PlayerLoop.routines.RemoveAll (r => r.by == this);
	}
}

/// <summary>
/// Positions are not carried from parent to child: localPosition is position.
/// </summary>
public class Transform : Component {
	public Vector3 position;
	public Quaternion rotation = Quaternion.identity;
	Transform parentTransform;
	readonly List<Transform> children = new List<Transform> ();

	public Vector3 localPosition { get { return position; } set { position = value; } }
	public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation (value); } }

	public Transform parent {
		get { return parentTransform; }
		set {
			parentTransform?.children.Remove (this);
			parentTransform = value;
			value?.children.Add (this);
		}
	}

	public Transform GetChild(int index)
	{
		return children [index];
	}

	public Vector3 TransformDirection(Vector3 direction)
	{
		return rotation * direction;
	}

	public void RotateAround(Vector3 point, Vector3 axis, float angle)
	{
		Quaternion turn = Quaternion.AngleAxis (angle, axis);
		position = point + turn * (position - point);
		rotation = turn * rotation;
	}
}

public struct Vector2 {
	public float x, y;

	public Vector2(float x, float y)
	{
		this.x = x;
		this.y = y;
	}

	public static bool operator ==(Vector2 a, Vector2 b) { return (Vector3)a == (Vector3)b; }
	public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
	public static implicit operator Vector3(Vector2 v) { return new Vector3 (v.x, v.y); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2 (v.x, v.y); }
}

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z = 0)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 zero { get { return new Vector3 (0, 0); } }
	public static Vector3 up { get { return new Vector3 (0, 1); } }
	public static Vector3 right { get { return new Vector3 (1, 0); } }
	public static Vector3 left { get { return new Vector3 (-1, 0); } }
	public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
	public static Vector3 back { get { return new Vector3 (0, 0, -1); } }
	public float sqrMagnitude { get { return x * x + y * y + z * z; } }
	public float magnitude { get { return (float)Math.Sqrt (sqrMagnitude); } }
	public Vector3 normalized { get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; } }

	public void Normalize()
	{
		this = normalized;
	}

	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	// Unity's approximate equality.
	public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
	public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
	public override string ToString() { return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
}

public struct Quaternion {
	public float x, y, z, w;

	public Quaternion(float x, float y, float z, float w)
	{
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}

	public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

	public static Quaternion AngleAxis(float angle, Vector3 axis)
	{
		axis = axis.normalized;
		double half = angle * Math.PI / 360;
		float sin = (float)Math.Sin (half);
		return new Quaternion (axis.x * sin, axis.y * sin, axis.z * sin, (float)Math.Cos (half));
	}

	/// <summary>
	/// Turns forward onto the given direction with the world's up kept up: a yaw, then a pitch.
	/// </summary>
	public static Quaternion LookRotation(Vector3 forward)
	{
		forward = forward.normalized;
		return AngleAxis (Mathf.Atan2 (forward.x, forward.z) * Mathf.Rad2Deg, Vector3.up)
			* AngleAxis ((float)-Math.Asin (forward.y) * Mathf.Rad2Deg, Vector3.right);
	}

	/// <summary>
	/// In degrees from 0 to 360, for a rotation made about z, then x, then y, as in Unity.
	/// </summary>
	public Vector3 eulerAngles {
		get {
			return new Vector3 (Degrees (Math.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1))),
				Degrees (Math.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
				Degrees (Math.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
		}
	}

	static float Degrees(double radians)
	{
		return (float)((radians * 180 / Math.PI + 360) % 360);
	}

	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		var u = new Vector3 (q.x, q.y, q.z);
		Vector3 t = Cross (u, v) * 2;
		return v + t * q.w + Cross (u, t);
	}

	static Vector3 Cross(Vector3 a, Vector3 b)
	{
		return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public static Quaternion operator *(Quaternion a, Quaternion b)
	{
		return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
}

public static class Mathf {
	public const float Rad2Deg = 57.29578f;

	public static float Atan2(float y, float x) { return (float)Math.Atan2 (y, x); }
	public static float Floor(float f) { return (float)Math.Floor (f); }
	public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp (t, 0f, 1f); }
	public static int RoundToInt(float f) { return (int)Math.Round (f); }
}

public static class Random {
	static readonly System.Random random = new System.Random ();

	/// <summary>
	/// The upper bound is exclusive.
	/// </summary>
	public static int Range(int min, int max)
	{
		return random.Next (min, max);
	}
}

public static class Time {
	public static float time;
	public static float deltaTime = 0.02f;
}

public struct Touch {
	public Vector2 position;
}

/// <summary>
/// The host sets this state. buttonDown and buttonUp are mouse button 0 going down or up; the
/// frame loop clears them after one frame.
/// </summary>
public static class Input {
	public static bool buttonDown, buttonUp;
	public static Vector3 mousePosition;
	public static readonly List<Touch> touches = new List<Touch> ();

	public static int touchCount { get { return touches.Count; } }
	public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
	public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }
	public static Touch GetTouch(int index) { return touches [index]; }
}

public class Camera : Behaviour {
	public static Camera main {
		get { return FindObjectsOfType<Camera> ().FirstOrDefault (c => c.gameObject.tag == "MainCamera"); }
	}

	/// <summary>
	/// Orthographic, one world unit a pixel: x and y lie in the camera's plane, z is the depth.
	/// </summary>
	public Vector3 ScreenToWorldPoint(Vector3 position)
	{
		return transform.position + transform.rotation * position;
	}
}

public static class Physics {
	public static Vector3 gravity = new Vector3 (0, -9.81f, 0);
}

public class CharacterController : Component {
	/// <summary>
	/// Moves over flat ground at y = 0, which stops any move below it.
	/// </summary>
	public void Move(Vector3 motion)
	{
		Vector3 position = transform.position + motion;
		position.y = Math.Max (position.y, 0);
		transform.position = position;
	}
}

public class AudioSource : Behaviour {
	public float volume = 1;
	public bool isPlaying { get; private set; }

	public void Play() { isPlaying = true; }
	public void Stop() { isPlaying = false; }
}

public class ParticleSystem : Component {
	public bool isPlaying { get; private set; }

	public void Play() { isPlaying = true; }
	public void Stop() { isPlaying = false; }
}

public class Renderer : Component {
	public bool enabled = true;
	public Material sharedMaterial;
}

public class MeshRenderer : Renderer {}

public class TrailRenderer : Renderer {
	public float time = 5;
}

public class Sprite : Object {}

public class Material : Object {}

public class Font : Object {
	public Material material;
}

public enum TextAnchor { MiddleCenter }

public struct Color32 {
	public byte r, g, b, a;

	public Color32(byte r, byte g, byte b, byte a)
	{
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}
}

[RequireComponent(typeof(MeshRenderer))]
public class TextMesh : Component {
	public Font font;
	public TextAnchor anchor;
	public int fontSize;
	public Color32 color;
	public string text;
}

public static class Debug {
	public static void Log(object message)
	{
		Console.WriteLine (message);
	}
}

public static class Application {
	public static int loadedLevel { get; private set; }

	public static void OpenURL(string url)
	{
		Console.WriteLine ("Open " + url);
	}

	/// <summary>
	/// Removes every object and coroutine, then builds scene n from the builder that the host
	/// registered in PlayerLoop.scenes.
	/// </summary>
	public static void LoadLevel(int index)
	{
		PlayerLoop.Clear ();
		loadedLevel = index;
		PlayerLoop.scenes [index] ();
	}
}

/// <summary>
/// Kept in memory for the run. A getter returns its fallback when the key holds no value of its
/// type.
/// </summary>
public static class PlayerPrefs {
	static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();

	static T Get<T>(string key, T defaultValue)
	{
		object value;
		return prefs.TryGetValue (key, out value) && value is T ? (T)value : defaultValue;
	}

	public static int GetInt(string key, int defaultValue = 0) { return Get (key, defaultValue); }
	public static float GetFloat(string key, float defaultValue = 0) { return Get (key, defaultValue); }
	public static string GetString(string key, string defaultValue = "") { return Get (key, defaultValue); }
	public static void SetInt(string key, int value) { prefs [key] = value; }
	public static void SetFloat(string key, float value) { prefs [key] = value; }
	public static void SetString(string key, string value) { prefs [key] = value; }
	public static void DeleteKey(string key) { prefs.Remove (key); }
	public static void DeleteAll() { prefs.Clear (); }
}

public class WaitForSeconds {
	internal readonly float seconds;

	public WaitForSeconds(float seconds)
	{
		this.seconds = seconds;
	}
}

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class HeaderAttribute : Attribute {
	public HeaderAttribute(string header) {}
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute {
	public readonly Type type;

	public RequireComponent(Type type)
	{
		this.type = type;
	}
}

/// <summary>
/// The frame loop, in place of Unity's player loop. Frame runs one frame of Time.deltaTime: Awake
/// then OnEnable for each behaviour whose object has become active, Start before its first Update,
/// then FixedUpdate and Update, then the coroutines. The lifecycle methods are found by reflection,
/// as they are private.
/// </summary>
public static class PlayerLoop {
	internal class Routine {
		public GameObject owner;
		public MonoBehaviour by;
		public IEnumerator steps;
		public float until;
	}

	/// <summary>
	/// The scene builders, by build index, that Application.LoadLevel runs.
	/// </summary>
	public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
	internal static readonly List<GameObject> objects = new List<GameObject> ();
	internal static readonly List<Routine> routines = new List<Routine> ();

	public static void Clear()
	{
		objects.Clear ();
		routines.Clear ();
	}

	public static void Run(float seconds)
	{
		for (int i = 0; i < Math.Round (seconds / Time.deltaTime); i++) {
			Frame ();
		}
	}

	public static void Frame()
	{
		Time.time += Time.deltaTime;
		List<MonoBehaviour> behaviours = objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		foreach (MonoBehaviour b in behaviours) {
			bool on = b.isActiveAndEnabled;
			if (on && !b.live) {
				if (!b.awoken) {
					b.awoken = true;
					Call (b, "Awake");
				}
				Call (b, "OnEnable");
			}
			b.live = on;
		}
		foreach (MonoBehaviour b in behaviours.Where (b => b.live && b.isActiveAndEnabled && !b.started)) {
			b.started = true;
			Call (b, "Start");
		}
		foreach (string method in new[] { "FixedUpdate", "Update" }) {
			foreach (MonoBehaviour b in behaviours.Where (b => b.live && b.isActiveAndEnabled)) {
				Call (b, method);
			}
		}
		foreach (Routine r in routines.ToList ()) {
			if (!r.owner.activeInHierarchy) {
				routines.Remove (r);
			} else if (routines.Contains (r) && Time.time >= r.until) {
				Step (r);
			}
		}
		Input.buttonDown = Input.buttonUp = false;
	}

	static void Call(MonoBehaviour behaviour, string method)
	{
		behaviour.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke (behaviour, null);
	}

	/// <summary>
	/// Runs the routine up to its first yield at once, as Unity does.
	/// </summary>
	internal static void Start(GameObject owner, MonoBehaviour by, IEnumerator steps)
	{
		var routine = new Routine { owner = owner, by = by, steps = steps };
		routines.Add (routine);
		Step (routine);
	}

	/// <summary>
	/// A WaitForSeconds waits game time; anything else waits one frame.
	/// </summary>
	static void Step(Routine routine)
	{
		if (!routine.steps.MoveNext ()) {
			routines.Remove (routine);
			return;
		}
		var wait = routine.steps.Current as WaitForSeconds;
		routine.until = Time.time + (wait != null ? wait.seconds : Time.deltaTime);
	}
}

}
