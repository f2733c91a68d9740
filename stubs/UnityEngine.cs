// Stand-in for the Unity engine (namespace UnityEngine): only the members that src/ calls, and
// EngineHost, the part of the engine that runs scenes and frames, for the host's start and tests.
// Nothing is drawn; what the engine would do for the player is printed.
using System.Collections;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// This operator only checks for null; Unity's also gives false for a destroyed object.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(routine);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform = new Transform();
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			EngineHost.objects.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			// Awake runs at once even on an inactive object, whereas Unity waits until the object
			// is activated.
			EngineHost.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	}

	public class Transform
	{
		public Vector3 position;
		public Vector3 eulerAngles;

		public Quaternion rotation
		{
			get => new Quaternion { eulerAngles = eulerAngles };
			set => eulerAngles = value.eulerAngles;
		}

		/// <summary>
		/// Adds the angles per axis and keeps a negative remainder; Unity rotates by a quaternion
		/// and reports angles from 0 to 360.
		/// </summary>
		public void Rotate(Vector3 eulers) =>
			eulerAngles = new Vector3((eulerAngles.x + eulers.x) % 360, (eulerAngles.y + eulers.y) % 360, (eulerAngles.z + eulers.z) % 360);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up => new Vector3(0, 1, 0);

		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);

		public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity => new Quaternion();
	}

	public static class Mathf
	{
		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;

		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public enum KeyCode { Escape, LeftArrow, RightArrow }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => EngineHost.keysDown.Contains(key);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are kept in memory only and vanish when the process ends, unlike Unity's saved
		/// preferences.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => values.GetValueOrDefault(key) is int v ? v : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static float GetFloat(string key, float defaultValue = 0) => values.GetValueOrDefault(key) is float v ? v : defaultValue;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static string GetString(string key, string defaultValue = "") => values.GetValueOrDefault(key) is string v ? v : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public static class Application
	{
		public static int loadedLevel => EngineHost.sceneNames.IndexOf(EngineHost.sceneName);

		public static void LoadLevel(int index) => LoadLevel(EngineHost.sceneNames[index]);

		public static void LoadLevel(string name)
		{
			Debug.Log("Application.LoadLevel: " + name);
			EngineHost.pendingScene = name;
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			EngineHost.quit = true;
		}

		public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class AudioSource : Behaviour
	{
		public void Play() => Debug.Log("AudioSource.Play: " + gameObject.name);
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class UnityException : Exception { }

	public class Sprite : Object { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public readonly string header;

		public HeaderAttribute(string header) { this.header = header; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	/// <summary>
	/// The required type is ignored, so AddComponent adds nothing beside the component, unlike
	/// Unity.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	/// <summary>
	/// What the engine does around the scripts: the current scene's objects, scene loads (the host
	/// builds a scene by name in buildScene), frames, coroutines and the keys pressed this frame.
	/// </summary>
	public static class EngineHost
	{
		public static Action<string> buildScene;
		public static readonly List<string> sceneNames = new List<string>();
		public static string sceneName;
		public static string pendingScene;
		public static bool quit;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly List<(IEnumerator routine, float wakeAt)> routines = new List<(IEnumerator, float)>();
		static float gameTime;

		/// <summary>Runs one frame of the given length in real seconds, loading a requested scene first.</summary>
		public static void Frame(float seconds)
		{
			if (pendingScene != null)
			{
				objects.Clear();
				routines.Clear();
				sceneName = pendingScene;
				pendingScene = null;
				if (!sceneNames.Contains(sceneName))
					sceneNames.Add(sceneName);
				buildScene(sceneName);
			}
			Time.deltaTime = seconds * Time.timeScale;
			gameTime += Time.deltaTime;
			var behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.components)
				.OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (var behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (var behaviour in behaviours)
				Call(behaviour, "Update");
			// Routines due now resume in this same frame, even one started during this frame's
			// Update, whereas Unity resumes a yield null on the next frame; they also keep running
			// after their object is deactivated, which Unity's do not.
			foreach (var due in routines.Where(r => gameTime >= r.wakeAt).ToList())
			{
				routines.Remove(due);
				StartCoroutine(due.routine);
			}
			keysDown.Clear();
		}

		/// <summary>Runs a routine to its next yield; a WaitForSeconds puts it off in game time.</summary>
		internal static void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((routine, gameTime + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
		}

		internal static void Call(object target, string method)
		{
			try
			{
				target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				// The script's exception escapes Frame, whereas Unity logs it and carries on.
				ExceptionDispatchInfo.Throw(e.InnerException);
			}
		}
	}
}
