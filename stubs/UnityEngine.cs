// Stand-in for the Unity engine: only the members the scripts call, and the engine's own part (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> Objects = new();
		public static readonly HashSet<GameObject> Kept = new();
		internal static readonly List<IEnumerator> Routines = new();
		public static Action<int> BuildScene;
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static string prefsPath;

		public static string PrefsPath
		{
			get => prefsPath;
			set
			{
				prefsPath = value;
				PlayerPrefs.values = File.Exists(value) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(value)) : new();
			}
		}

		// Sets a serialized field, as a scene file does.
		public static void Set(Object target, string field, object value) =>
			target.GetType().GetField(field, Members).SetValue(target, value);

		internal static void Call(object target, string method) =>
			target.GetType().GetMethod(method, Members)?.Invoke(target, null);

		/// <summary>
		/// Only an object's own activeSelf counts here; in Unity a child of an inactive parent is
		/// inactive too and runs nothing.
		/// </summary>
		internal static IEnumerable<Component> Live => Objects.Where(g => g.activeSelf).SelectMany(g => g.components);

		public static void Frame()
		{
			var behaviours = Live.OfType<MonoBehaviour>()
				.OrderBy(b => b.GetType().GetCustomAttribute<ScriptOrder>()?.order ?? 0).ToList();
			foreach (var b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (var b in behaviours.Where(b => b.gameObject.activeSelf)) Call(b, "Update");
			var routines = Routines.ToList();
			Routines.Clear();
			foreach (var r in routines) if (r.MoveNext()) Routines.Add(r);
		}
	}

	public class SerializeField : Attribute { }

	public class WaitForEndOfFrame { }

	public static class Random { }

	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Only null is false here; in Unity a destroyed object also tests false.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;

		/// <summary>
		/// Copies just the non-Transform components, shallowly, with no children and no Awake;
		/// Unity clones the whole hierarchy with its transform and wakes the copy.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)");
			foreach (var c in source.components.Where(c => c is not Transform))
			{
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy;
		}

		public static T FindObjectOfType<T>() => Engine.Live.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Takes only a GameObject here; Unity also accepts a component and keeps its object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => Engine.Kept.Add((GameObject)target);
	}

	public class ScriptableObject : Object { }

	public class GameObject : Object
	{
		public readonly List<Component> components = new();
		public string tag;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public AudioSource audio => GetComponent<AudioSource>();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			// Awake runs even on an inactive object here; Unity holds it back until the object is
			// first activated.
			Engine.Call(c, "Awake");
			if (activeSelf) Engine.Call(c, "OnEnable");
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			activeSelf = value;
			foreach (var c in components.ToList()) Engine.Call(c, value ? "OnEnable" : "OnDisable");
		}

		public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.activeSelf && g.name == name);

		public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(g => g.activeSelf && g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.components.OfType<T>()
			.Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>(includeInactive))).ToArray();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// Runs to the first yield now, the rest at the end of the frame.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) Engine.Routines.Add(routine);
		}
	}

	public class AudioSource : Component
	{
		public float volume = 1;
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new();
		Transform _parent;
		/// <summary>
		/// Plain fields here: setting position leaves localPosition, forward and children as they
		/// were, unlike Unity, where they are linked.
		/// </summary>
		public Vector3 position, localPosition, localScale, forward = new Vector3(0, 0, 1);
		public Quaternion localRotation;

		public Transform parent
		{
			get => _parent;
			set
			{
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public void LookAt(Vector3 target) => forward = (target - position).normalized;

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			var d = point - position;
			var right = Vector3.Cross(new Vector3(0, 1, 0), forward).normalized;
			return new Vector3(Vector3.Dot(d, right), Vector3.Dot(d, Vector3.Cross(forward, right)), Vector3.Dot(d, forward));
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new(0, 0, 0), one = new(1, 1, 1);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public Vector3 normalized { get { var l = MathF.Sqrt(Dot(this, this)); return new(x / l, y / l, z / l); } }
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity;
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new();
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void Save() => File.WriteAllText(Engine.PrefsPath, JsonSerializer.Serialize(values));
	}

	public static class Resources
	{
		// A resource is a JSON file under Resources/; a GameObject in it is a prefab given by name.
		public static T Load<T>(string path) where T : Object
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file)) return null;
			var options = new JsonSerializerOptions { IncludeFields = true, Converters = { new PrefabConverter() } };
			return JsonSerializer.Deserialize<T>(File.ReadAllText(file), options);
		}

		class PrefabConverter : JsonConverter<GameObject>
		{
			public override GameObject Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options)
			{
				var prefab = new GameObject(reader.GetString());
				Engine.Objects.Remove(prefab);
				return prefab;
			}

			public override void Write(Utf8JsonWriter writer, GameObject value, JsonSerializerOptions options) => throw new NotSupportedException();
		}
	}

	public static class Application
	{
		public static int loadedLevel;

		/// <summary>
		/// Loads at once and returns nothing; Unity's loads in the background and gives an
		/// AsyncOperation.
		/// </summary>
		public static void LoadLevelAsync(int level) => LoadLevel(level);

		// The old scene goes, but for DontDestroyOnLoad objects, and the host builds the new one.
		public static void LoadLevel(int level)
		{
			foreach (var g in Engine.Objects.Where(g => !Engine.Kept.Contains(g)).ToList())
			{
				g.SetActive(false);
				Engine.Objects.Remove(g);
			}
			loadedLevel = level;
			Engine.BuildScene(level);
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;
		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Button : Component
	{
		public UnityEvent onClick = new();
		public bool interactable = true;
	}

	public class Text : Component
	{
		public string text;
	}

	public class GridLayoutGroup : Component { }
}
