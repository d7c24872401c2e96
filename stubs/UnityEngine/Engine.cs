// Stand-in for the Unity engine: the host's part (the scene, its frames, cloning, Invoke, Destroy and
// trigger messages), and the few calls with which the example and the tests build a scene, run frames,
// press input and read what the host was asked to do. Not Unity's API, written for this project.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;

namespace UnityEngine
{
	public static class Engine
	{
		const double Eps = 1e-5;
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<(MonoBehaviour behaviour, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static double clock;
		static string sceneToLoad;

		// What the host was asked to do: the last scene loaded, Application.Quit and Application.OpenURL.
		public static string loadedScene;
		public static bool quitRequested;
		public static string openedURL;

		// Starts an empty scene with the host's settings as Unity starts them.
		public static void NewScene()
		{
			ClearScene();
			clock = 0;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.axes.Clear();
			Input.next.Clear();
			Input.down.Clear();
			loadedScene = openedURL = null;
			quitRequested = false;
			QualitySettings.shadows = ShadowQuality.All;
			AudioListener.volume = 1;
			RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f);
		}

		static void ClearScene()
		{
			roots.Clear();
			invokes.Clear();
			destroys.Clear();
			touching.Clear();
			sceneToLoad = null;
		}

		// A prefab: an object kept out of the scene; nothing in it runs until it is cloned.
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			roots.Remove(prefab);
			return prefab;
		}

		public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

		// A button name or a KeyCode; the press counts for the next frame only.
		public static void Press(object buttonOrKey) => Input.next.Add(buttonOrKey);

		internal static void LoadScene(string sceneName) => sceneToLoad = sceneName;

		// One frame of the given seconds, in Unity's order.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			Time.time = (float)clock;
			Input.down.Clear();
			Input.down.UnionWith(Input.next);
			Input.next.Clear();

			foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.awoken && b.enabled && !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
			{
				if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "Update");
			}
			Triggers();
			RunDue();
			if (sceneToLoad != null)
			{
				loadedScene = sceneToLoad;
				ClearScene();
			}
		}

		internal static IEnumerable<GameObject> Objects(bool activeOnly)
		{
			var pending = new Stack<GameObject>(roots.AsEnumerable().Reverse());
			while (pending.Count > 0)
			{
				GameObject o = pending.Pop();
				if (activeOnly && !o.active) continue;
				yield return o;
				for (int i = o.transform.childCount - 1; i >= 0; i--) pending.Push(o.transform.GetChild(i).gameObject);
			}
		}

		internal static IEnumerable<Component> Components() => Objects(true).SelectMany(o => o.components);

		static List<MonoBehaviour> Behaviours() => Components().OfType<MonoBehaviour>().ToList();

		internal static List<Collider> Colliders() => Components().OfType<Collider>().Where(c => c.enabled).ToList();

		// Calls a message by name, private or public, as Unity finds it; a fault in it is thrown as it is.
		static void Send(MonoBehaviour b, string message, params object[] args)
		{
			if (!messages.TryGetValue((b.GetType(), message), out MethodInfo method))
			{
				method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				messages[(b.GetType(), message)] = method;
			}
			try
			{
				method?.Invoke(b, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static Component Attach(GameObject o, Component c)
		{
			c.owner = o;
			o.components.Add(c);
			// Unity creates a component's serialized UnityEvent fields.
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (f.FieldType == typeof(UnityEvent) && f.GetValue(c) == null) f.SetValue(c, new UnityEvent());
			}
			return c;
		}

		internal static void Invoke(MonoBehaviour b, string method, float time) => invokes.Add((b, method, clock + time));

		internal static void Destroy(Object target, float time) => destroys.Add((target, clock + time));

		// Due Invoke calls in the order of their times, then due Destroys.
		static void RunDue()
		{
			while (true)
			{
				var due = invokes.Where(i => i.due <= clock + Eps).OrderBy(i => i.due).FirstOrDefault();
				if (due.behaviour == null) break;
				invokes.Remove(due);
				if (!due.behaviour.destroyed) Send(due.behaviour, due.method);
			}
			foreach (var d in destroys.Where(d => d.due <= clock + Eps).ToList())
			{
				destroys.Remove(d);
				Remove(d.target);
			}
		}

		static void Remove(Object target)
		{
			if (target is GameObject o)
			{
				if (o.transform.parent == null) roots.Remove(o); else o.transform.parent.children.Remove(o.transform);
				MarkDestroyed(o);
			}
			else if (target is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		static void MarkDestroyed(GameObject o)
		{
			o.destroyed = true;
			o.components.ForEach(c => c.destroyed = true);
			o.transform.children.ForEach(child => MarkDestroyed(child.gameObject));
		}

		// Enter on the first frame two colliders overlap (one of them a trigger), Stay while they do,
		// Exit when they part; each side's behaviours are told with the other side's collider.
		static void Triggers()
		{
			List<Collider> colliders = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && Overlap(a, b)) now.Add(a.id < b.id ? (a, b) : (b, a));
				}
			}
			foreach (var pair in now) Tell(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touching.Where(p => !now.Contains(p))) Tell(pair, "OnTriggerExit");
			touching = now;
		}

		static bool Overlap(Collider a, Collider b)
		{
			a.Box(out Vector3 ca, out Vector3 ha);
			b.Box(out Vector3 cb, out Vector3 hb);
			for (int axis = 0; axis < 3; axis++)
			{
				if (Math.Abs(ca[axis] - cb[axis]) >= ha[axis] + hb[axis]) return false;
			}
			return true;
		}

		// Nothing is told of a collider that a message before it has turned off.
		static void Tell((Collider a, Collider b) pair, string message)
		{
			foreach (var (target, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
			{
				if (!Live(pair.a) || !Live(pair.b)) return;
				foreach (MonoBehaviour b in target.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(b, message, other);
			}
		}

		static bool Live(Collider c) => c.enabled && !c.destroyed && c.gameObject.activeInHierarchy;

		// A clone of the whole hierarchy, in the scene; references to the original's own objects point
		// at the clone's.
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(original, null, map);
			clone.name = original.name + "(Clone)";
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
			{
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
						{
							f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
						}
					}
				}
			}
			return clone;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
			map[original] = clone;
			map[original.transform] = clone.transform;
			clone.transform.parent = parent;
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localRotation = original.transform.localRotation;
			clone.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				map[c] = Attach(clone, (Component)Activator.CreateInstance(c.GetType(), true));
			}
			foreach (Transform child in original.transform.children.ToList()) CloneTree(child.gameObject, clone.transform, map);
			return clone;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}
}
