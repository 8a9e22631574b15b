// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform, MonoBehaviour),
// its life cycle, coroutines and frame loop. Unity can't run here; only what the game and its start call is kept.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object equals null and is false, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;

		// Only GameObjects are destroyed by the game; it happens at the end of the frame.
		public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, Quaternion.identity);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);

		static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, map);
			copy.name = source.name + "(Clone)";
			// Fields that point into the source hierarchy point at the copies.
			foreach (Object o in map.Values)
				if (o is Component c && !(c is Transform))
					Remap(c, map);
			if (position != null)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			copy.Refresh();
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(source.name) { layer = source.layer, tag = source.tag, self = source.self };
			Transform t = g.transform, s = source.transform;
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			t.parentT = parent;
			parent?.children.Add(t);
			map[source] = g;
			map[s] = t;
			foreach (Component c in source.components.Skip(1))
			{
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = g;
				if (k is MonoBehaviour m)
					m.awoken = m.on = m.started = false;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in s.children)
				Copy(child.gameObject, t, map);
			return g;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (System.Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					if (value is Object o && map.TryGetValue(o, out Object mapped))
						f.SetValue(c, mapped);
					else if (value is IList list)
					{
						// Lists and arrays are copied, as serialization would.
						IList copy = list is System.Array a ? (IList)a.Clone() : (IList)System.Activator.CreateInstance(list.GetType(), list);
						for (int i = 0; i < copy.Count; i++)
							if (copy[i] is Object e && map.TryGetValue(e, out Object me))
								copy[i] = me;
						f.SetValue(c, copy);
					}
				}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool self = true;
		public int layer;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Refresh();
		}

		// Sends Awake, OnEnable or OnDisable to the behaviours whose active state has changed.
		internal void Refresh()
		{
			foreach (Component c in components.ToArray())
				(c as MonoBehaviour)?.Refresh();
			foreach (Transform t in transform.children.ToArray())
				t.gameObject.Refresh();
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(System.Type type)
		{
			var c = (Component)System.Activator.CreateInstance(type);
			c.gameObject = this;
			// Public lists, arrays and strings start empty, as the editor serializes them.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.GetValue(c) == null)
				{
					System.Type t = f.FieldType;
					if (t == typeof(string)) f.SetValue(c, "");
					else if (t.IsArray) f.SetValue(c, System.Array.CreateInstance(t.GetElementType(), 0));
					else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, System.Activator.CreateInstance(t));
				}
			components.Add(c);
			(c as MonoBehaviour)?.Refresh();
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(System.Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		// Unlike Unity's, this finds inactive objects too, as the start reaches hidden panels by name.
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);
		/// <summary>
		/// A tag that no object carries gives an empty array here, whereas Unity throws for a tag
		/// not defined in the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		/// <summary>
		/// Read-only here; Unity's Component.tag can also be set.
		/// </summary>
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public enum Space { World, Self }

	// Scale is kept but not applied to children's positions.
	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent => parentT;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition;
			set => localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
		}
		public Quaternion rotation
		{
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;

		// The world position and rotation stay, as Unity's default.
		public void SetParent(Transform p)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			position = pos;
			rotation = rot;
			gameObject.Refresh();
		}

		/// <summary>
		/// relativeTo must always be given here; Unity's overload without it uses Space.Self.
		/// </summary>
		public void Translate(Vector3 translation, Space relativeTo) =>
			position += relativeTo == Space.Self ? rotation * translation : translation;
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, on, started;
		static readonly Dictionary<(System.Type, string), MethodInfo> messages = new Dictionary<(System.Type, string), MethodInfo>();

		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			if (c.Next()) Engine.coroutines.Add(c);
			return c;
		}

		internal void Refresh()
		{
			bool live = !destroyed && gameObject.activeInHierarchy;
			if (live && !on)
			{
				if (!awoken)
				{
					awoken = true;
					Send("Awake");
					if (!gameObject.activeInHierarchy) return;
				}
				on = true;
				Send("OnEnable");
			}
			else if (!live && on)
			{
				on = false;
				Send("OnDisable");
			}
		}

		// Messages are found by name, public or private; an exception is logged and the frame goes on.
		internal void Send(string message)
		{
			if (!messages.TryGetValue((GetType(), message), out MethodInfo m))
			{
				for (System.Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				messages[(GetType(), message)] = m;
			}
			try { m?.Invoke(this, null); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double wake;
		internal int frame;

		internal bool Next()
		{
			try
			{
				if (!routine.MoveNext()) return false;
			}
			catch (System.Exception e)
			{
				Debug.LogError(e);
				return false;
			}
			// Any yield other than WaitForSeconds, including a nested IEnumerator or Coroutine,
			// resumes on the next frame here, whereas Unity waits for a nested routine to finish.
			wake = Engine.time + (routine.Current is WaitForSeconds w ? w.seconds : 0);
			frame = Engine.frame;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// The host's entry, not Unity's API: runs frames at a fixed step and unloads the scene.
	public static class Engine
	{
		public static float step = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static double time;
		internal static int frame;
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		public static void PressKey(KeyCode key) => pressed.Add(key);

		public static void Run(float seconds)
		{
			for (int n = Mathf.RoundToInt(seconds / step); n > 0; n--)
				Frame();
		}

		static void Frame()
		{
			Time.deltaTime = Time.unscaledDeltaTime = step;
			time += step;
			frame++;
			down = pressed;
			pressed = new HashSet<KeyCode>();
			List<MonoBehaviour> live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour m in live)
				if (m.on && !m.started)
				{
					m.started = true;
					m.Send("Start");
				}
			// Only Start and Update are sent each frame; FixedUpdate and LateUpdate, which Unity
			// also sends, never run here.
			foreach (MonoBehaviour m in live)
				if (m.on && m.started)
					m.Send("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner.destroyed || (frame > c.frame && time + 1e-6 >= c.wake && !c.Next()))
					coroutines.Remove(c);
			foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>())
				r.Step(step);
			foreach (GameObject g in doomed.ToArray())
				if (!g.destroyed)
					Kill(g);
			doomed.Clear();
			down.Clear();
		}

		static void Kill(GameObject g)
		{
			foreach (Transform child in g.transform.children.ToArray())
				Kill(child.gameObject);
			foreach (Component c in g.components)
			{
				// A destroyed behaviour gets OnDisable but no OnDestroy, which Unity would also
				// send.
				if (c is MonoBehaviour m && m.on)
				{
					m.on = false;
					m.Send("OnDisable");
				}
				c.destroyed = true;
			}
			g.destroyed = true;
			g.transform.parentT?.children.Remove(g.transform);
			objects.Remove(g);
		}

		public static void Unload()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			doomed.Clear();
			coroutines.Clear();
			pressed.Clear();
			time = 0;
			frame = 0;
		}
	}
}
