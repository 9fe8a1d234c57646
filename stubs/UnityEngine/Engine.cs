// Stand-in for the Unity engine: scene objects, components, messages, coroutines, triggers and the
// frame loop, as far as the game's scripts use them. Nothing is drawn, heard or simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>Copies a GameObject with its children and components; references inside the
		/// copy point at the copy.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			// The cast admits only a GameObject, whereas Unity's Instantiate also takes a
			// component and returns the copied component.
			GameObject copy = ((GameObject)original).Copy(map);
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is object v && map.TryGetValue(v, out object mapped))
							f.SetValue(c, mapped);
			copy.name += "(Clone)";
			// The rotation argument is ignored here, whereas Unity gives the copy that rotation.
			copy.transform.position = position;
			return copy;
		}

		public static void Destroy(Object o)
		{
			// Removal happens at once and no OnDestroy is sent, unlike Unity, which destroys at
			// the end of the current frame and calls OnDestroy.
			if (o is Component c)
				c.gameObject.components.Remove(c);
			else if (o is GameObject g) {
				g.transform.Attach(null);
				g.Destroyed();
				Host.StopInactive();
			}
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Host.scene.Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true, destroyed;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.scene.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			// No OnDisable or OnEnable is sent here, unlike Unity.
			active = value;
			if (!value)
				Host.StopInactive();
		}

		/// <summary>
		/// Only whole names match here, while Unity also reads a name containing "/" as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Host.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake or OnEnable is called on the new component, unlike Unity, which calls them
			// at once when the object is active.
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() where T : class =>
			GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

		/// <summary>Calls the named method on every MonoBehaviour of this object, with the argument
		/// when the method takes one; a message nobody receives is reported on standard error.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!Host.Send(this, methodName, value))
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		internal GameObject Copy(Dictionary<object, object> map)
		{
			var g = new GameObject(name) { tag = tag, active = active };
			map[this] = g;
			map[transform] = g.transform;
			g.transform.localPosition = transform.localPosition;
			g.transform.eulerAngles = transform.eulerAngles;
			g.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				Component k = c.Clone();
				k.started = false;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in transform.children.ToList())
				child.gameObject.Copy(map).transform.Attach(g.transform);
			return g;
		}

		internal void Destroyed()
		{
			destroyed = true;
			Host.scene.Remove(this);
			foreach (Transform child in transform.children)
				child.gameObject.Destroyed();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public bool enabled = true;
		internal bool started;

		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		internal Component Clone() => (Component)MemberwiseClone();
	}

	/// <summary>Position follows the parent; rotation and scale are kept but not applied.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 eulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent {
			get => parentTransform;
			set {
				Vector3 world = position;
				Attach(value);
				position = world;
			}
		}

		internal void Attach(Transform value)
		{
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public void Translate(Vector3 translation) => localPosition += translation;
		public void Rotate(Vector3 angles) => eulerAngles += angles;
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(string methodName, object value = null) => Host.StartCoroutine(this, methodName, value);

		public void StopCoroutine(string methodName)
		{
			foreach (Host.Routine r in Host.routines)
				if (r.owner == this && r.name == methodName)
					r.done = true;
		}
	}

	/// <summary>
	/// Not part of Unity: the host's side of the player. Levels are the build's scene list, by name.
	/// A frame is 0.02 s: pending level load, Start, FixedUpdate and trigger checks while
	/// Time.timeScale is above 0, Update, then coroutines.
	/// </summary>
	public static class Host
	{
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;

		internal static string nextLevel;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static double clock;
		static int frame;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator steps;
			public double until;
			public int frame;
			public bool done;
		}

		public static void Frame()
		{
			if (nextLevel != null) {
				scene.Clear();
				routines.Clear();
				touching.Clear();
				Time.timeSinceLevelLoad = 0;
				Application.loadedLevelName = nextLevel;
				nextLevel = null;
				levels[Application.loadedLevelName]();
			}
			frame++;
			Time.unscaledDeltaTime = 0.02f;
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			clock += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && Live(b)) {
					b.started = true;
					Call(b, "Start", null);
				}
			if (Time.timeScale > 0) {
				foreach (MonoBehaviour b in Behaviours())
					if (Live(b))
						Call(b, "FixedUpdate", null);
				Triggers();
			}
			foreach (MonoBehaviour b in Behaviours())
				if (Live(b))
					Call(b, "Update", null);
			foreach (Routine r in routines.ToList())
				if (!r.done && r.frame < frame && clock >= r.until - 1e-6)
					Step(r);
			routines.RemoveAll(r => r.done);
			Input.mouseDown = false;
			Input.keys.Clear();
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / 0.02f) && !quit; i++)
				Frame();
		}

		public static void Press(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.mouseHeld = Input.mouseDown = true;
		}

		public static void Release() => Input.mouseHeld = false;
		public static void Key(KeyCode key) => Input.keys.Add(key);

		static List<MonoBehaviour> Behaviours() => scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		static bool Live(Component c) => c.enabled && c.gameObject.activeInHierarchy;

		static MethodInfo Method(MonoBehaviour b, string name)
		{
			(Type, string) key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo m))
				methods[key] = m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return m;
		}

		/// <summary>With the value when the method takes one.</summary>
		static object Invoke(MonoBehaviour b, MethodInfo m, object value) =>
			m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);

		static bool Call(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Method(b, name);
			if (m != null)
				Invoke(b, m, value);
			return m != null;
		}

		internal static bool Send(GameObject g, string name, object value)
		{
			bool received = false;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				received |= Call(b, name, value);
			return received;
		}

		internal static void StartCoroutine(MonoBehaviour owner, string name, object value)
		{
			var r = new Routine { owner = owner, name = name, steps = (IEnumerator)Invoke(owner, Method(owner, name), value) };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			if (!r.steps.MoveNext()) {
				r.done = true;
				return;
			}
			r.frame = frame;
			r.until = clock + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
		}

		internal static void StopInactive()
		{
			foreach (Routine r in routines)
				r.done |= !r.owner.gameObject.activeInHierarchy;
		}

		internal static List<Collider> Colliders() =>
			scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

		/// <summary>Each collider is a box of its size around its object; both objects are told
		/// when two boxes begin to overlap.</summary>
		static void Triggers()
		{
			List<Collider> all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					Vector3 d = a.transform.position - b.transform.position;
					if (Math.Abs(d.x) * 2 >= a.size.x + b.size.x || Math.Abs(d.y) * 2 >= a.size.y + b.size.y || Math.Abs(d.z) * 2 >= a.size.z + b.size.z)
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					Send(a.gameObject, "OnTriggerEnter", b);
					Send(b.gameObject, "OnTriggerEnter", a);
				}
			touching = now;
		}
	}
}
