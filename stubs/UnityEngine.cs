// A plain stand-in for the Unity engine (namespace UnityEngine), not a rebuild: only the members
// that the game's scripts call. Scene objects with components and a parent/child tree; the host
// (the example or a test) drives it through Host: one frame at a time, contacts between objects,
// and an empty scene between runs. There is no rendering, physics, sound or navigation: what those
// would show is kept for the host to read (sounds played, agent destinations, gizmo spheres).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class HideInInspector : Attribute { }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum KeyCode { B, L, M, N, U }

	/// <summary>The host's handles: frames, contacts, prefabs and an empty scene.</summary>
	public static class Host
	{
		public static readonly List<GameObject> Scene = new List<GameObject>();
		static readonly List<(MonoBehaviour script, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
		internal static double time;
		internal static System.Random random = new System.Random(1);

		/// <summary>One frame: Start once for each active enabled script, those that a Start enables too, then Update; then the due Invokes and Destroys.</summary>
		public static void Frame(float deltaTime = 1f / 60)
		{
			Time.frameCount++;
			Time.deltaTime = deltaTime;
			time += deltaTime;
			Time.time = (float)time;
			List<MonoBehaviour> fresh;
			while ((fresh = Scripts().Where(s => !s.started).ToList()).Count > 0)
				foreach (var s in fresh)
				{
					s.started = true;
					// Only Start and Update are ever sent by a frame; Unity would also send Awake
					// and OnEnable.
					Send(s, "Start");
				}
			foreach (var s in Scripts())
				if (s && s.enabled && s.gameObject.activeInHierarchy)
					Send(s, "Update");
			foreach (var i in invokes.Where(i => i.due <= time + 1e-6).ToList())
			{
				invokes.Remove(i);
				if (i.script)
					Send(i.script, i.method);
			}
			foreach (var d in destroys.Where(d => d.due <= time + 1e-6).ToList())
			{
				destroys.Remove(d);
				if (d.target)
					d.target.Remove();
			}
		}

		static List<MonoBehaviour> Scripts() => Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();

		/// <summary>A contact between a and b begins or ends: OnTriggerEnter/Exit where either has a trigger collider, else OnCollisionEnter, to both.</summary>
		public static void Contact(GameObject a, GameObject b, bool begin = true)
		{
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			if (!ca || !cb || !ca.enabled || !cb.enabled || !a.activeInHierarchy || !b.activeInHierarchy)
				return;
			// No Rigidbody is required here, although Unity sends these messages only when one of
			// the two has one. Ending a non-trigger contact sends nothing, where Unity sends
			// OnCollisionExit.
			if (ca.isTrigger || cb.isTrigger)
			{
				SendAll(a, begin ? "OnTriggerEnter" : "OnTriggerExit", cb);
				SendAll(b, begin ? "OnTriggerEnter" : "OnTriggerExit", ca);
			}
			else if (begin)
			{
				SendAll(a, "OnCollisionEnter", new Collision(b));
				SendAll(b, "OnCollisionEnter", new Collision(a));
			}
		}

		/// <summary>Takes an object and its children out of the scene: the frames leave it alone; its clones are live.</summary>
		public static void MakePrefab(GameObject prefab)
		{
			Scene.Remove(prefab);
			foreach (Transform child in prefab.transform.children)
				MakePrefab(child.gameObject);
		}

		/// <summary>A new scene is loaded: no objects, no pending Invokes or Destroys.</summary>
		public static void Clear()
		{
			Scene.Clear();
			invokes.Clear();
			destroys.Clear();
		}

		/// <summary>Between runs: an empty scene, no prefs, nothing recorded, time at 0.</summary>
		public static void Reset()
		{
			Clear();
			PlayerPrefs.prefs.Clear();
			Application.openedURLs.Clear();
			Application.loadedLevelName = null;
			Gizmos.spheres.Clear();
			Firebase.Analytics.FirebaseAnalytics.Events.Clear();
			ControlFreak2.CF2Input.Reset();
			AudioListener.volume = 1;
			time = Time.time = 0;
			Time.frameCount = 0;
			random = new System.Random(1);
		}

		/// <summary>What a stand-in records is printed as it happens, under the command that caused it.</summary>
		public static void Note(string what) => Console.WriteLine("  " + what);

		internal static void Later(MonoBehaviour script, string method, float delay) => invokes.Add((script, method, time + delay));
		internal static void Later(Object target, float delay) => destroys.Add((target, time + delay));

		/// <summary>Calls a script's method by name, private ones too, as the engine does.</summary>
		static void Send(Component script, string method, params object[] args)
			=> script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length)
				?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);

		internal static void SendAll(GameObject target, string method, params object[] args)
		{
			foreach (var s in target.components.OfType<MonoBehaviour>().ToList())
				Send(s, method, args);
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public override string ToString() => name;

		public static void Destroy(Object obj, float t = 0) => Host.Later(obj, t);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copy = source.Clone(null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Note("created " + copy.name);
			return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
		}

		internal virtual void Remove()
		{
			destroyed = true;
		}

		internal Object CloneFields() => (Object)MemberwiseClone();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.Scene.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes; no OnEnable or OnDisable is sent, as Unity would send.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

		public T GetComponentInParent<T>() where T : Component
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<T>() is T found)
					return found;
			return null;
		}

		/// <summary>
		/// Inactive children are included, unlike Unity's default, which skips them.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component
			=> components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

		/// <summary>
		/// The options are ignored: with RequireReceiver, Unity logs an error when nothing receives
		/// the message.
		/// </summary>
		public void SendMessageUpwards(string method, SendMessageOptions options)
		{
			for (Transform t = transform; t != null; t = t.parent)
				Host.SendAll(t.gameObject, method);
		}

		/// <summary>
		/// A name containing '/' is matched as a plain name, where Unity walks it as a path.
		/// </summary>
		public static GameObject Find(string name) => Host.Scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Host.Scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copy.transform.parent = parent;
			foreach (Component c in components.Where(c => c != transform))
			{
				// A shallow copy: fields that point to objects of the original hierarchy keep
				// pointing there, and lists and dictionaries are shared with the original, whereas
				// Unity remaps references inside the cloned hierarchy.
				Component clone = (Component)c.CloneFields();
				clone.gameObject = copy;
				if (clone is MonoBehaviour script)
					script.started = false;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children.ToList())
				child.gameObject.Clone(copy.transform);
			return copy;
		}

		internal override void Remove()
		{
			base.Remove();
			Host.Scene.Remove(this);
			Host.Note("destroyed " + name);
			transform.parent = null;
			foreach (Component c in components)
				c.destroyed = true;
			foreach (Transform child in transform.children.ToList())
				child.gameObject.Remove();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T GetComponentInParent<T>() where T : Component => gameObject.GetComponentInParent<T>();
		public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();
		public override string ToString() => gameObject.name;

		internal override void Remove()
		{
			base.Remove();
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void Invoke(string methodName, float time) => Host.Later(this, methodName, time);
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		/// <summary>
		/// Each object keeps its own position, so moving a parent moves no child, unlike Unity's
		/// world position, which follows the parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
		public Transform root => parent == null ? this : parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => Find(name);

		/// <summary>A child by name, or by a path of names joined with '/'; inactive children too.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
				if ((t = t.children.FirstOrDefault(c => c.gameObject.name == part)) == null)
					return null;
			return t;
		}

		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			rotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => MathF.Sqrt(sqrMagnitude);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float length = d.magnitude;
			return length <= maxDistanceDelta || length == 0 ? target : current + d * (maxDistanceDelta / length);
		}

		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	/// <summary>A rotation, kept as its Euler angles in degrees.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity => new Quaternion();
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
		public override string ToString() => eulerAngles.ToString();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color cyan => new Color(0, 1, 1);
		public static Color yellow => new Color(1, 0.92f, 0.016f);
		public override string ToString() => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>There is no physics world: the ray finds nothing.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public static class Random
	{
		/// <summary>
		/// The max is never returned, whereas Unity's float Range includes it.
		/// </summary>
		public static float Range(float min, float max) => min + (float)Host.random.NextDouble() * (max - min);
		public static int Range(int min, int max) => Host.random.Next(min, max);
	}

	public static class Time
	{
		public static float deltaTime, time;
		public static int frameCount;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static readonly List<(Vector3 center, float radius, Color color)> spheres = new List<(Vector3, float, Color)>();

		public static void DrawSphere(Vector3 center, float radius)
		{
			spheres.Add((center, radius, color));
			Host.Note($"gizmo sphere at {center}, radius {radius}, {color}");
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key) => prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static float GetFloat(string key) => prefs.TryGetValue(key, out object v) && v is float f ? f : 0;
		public static void SetFloat(string key, float value) => prefs[key] = value;
	}

	/// <summary>Opens nothing and loads nothing: it keeps the URLs opened and the level loaded.</summary>
	public static class Application
	{
		public static readonly List<string> openedURLs = new List<string>();
		public static string loadedLevelName;

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Host.Note("url opened: " + url);
		}

		/// <summary>
		/// No objects are unloaded, unlike Unity; the caller has to call Host.Clear itself.
		/// </summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Host.Note("level loaded: " + name);
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
		/// <summary>
		/// The viewport point is ignored: the ray always runs along +z from the camera's position,
		/// whatever the camera's rotation.
		/// </summary>
		public Ray ViewportPointToRay(Vector3 position) => new Ray(transform.position, new Vector3(0, 0, 1));
	}

	/// <summary>Keeps its parameters and the state the host put it in; no transition runs, so a trigger stays set.</summary>
	public class Animator : Behaviour
	{
		public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
		public string state = "";
		public bool GetBool(string name) => GetFloat(name) != 0;
		public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
		public void SetTrigger(string name) => SetBool(name, true);
		public float GetFloat(string name) => parameters.TryGetValue(name, out float v) ? v : 0;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public void Play(string stateName) => state = stateName;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		public AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) => state == name;
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	/// <summary>Keeps the clip it plays and each clip's speed.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
		public void Play(string animation) => playing = animation;
	}

	/// <summary>A blank clip of a given length.</summary>
	public class AudioClip : Object
	{
		public float length = 1;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>Plays nothing: it keeps the clips it played.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool ignoreListenerVolume;
		public List<AudioClip> played = new List<AudioClip>();
		float playingUntil;

		public bool isPlaying => Time.time < playingUntil;

		public void Play()
		{
			if (!clip)
				return;
			PlayOneShot(clip);
			playingUntil = Time.time + clip.length;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			played.Add(clip);
			Host.Note($"sound {clip} on {gameObject.name}");
		}

		public void Stop() => playingUntil = 0;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider { }

	public class CapsuleCollider : Collider
	{
		public float radius, height;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collision(GameObject other) { gameObject = other; }
		public Transform transform => gameObject.transform;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
	}

	/// <summary>Keeps its destination and speed; moves nothing.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed;
		public Vector3 destination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color;
	}
}
