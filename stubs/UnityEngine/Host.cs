// Stand-in for the Unity engine's player loop (not the engine itself): the scene's objects, the
// messages sent to scripts by name, and the frames, coroutines, animations, triggers, deferred
// destruction and level loads that the host steps. Host is this stand-in's own API, for the
// program that plays the engine's part and for the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
		}

		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(int, int)> touching = new HashSet<(int, int)>();
		static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		internal static int levelToLoad = -1;
		static bool loading;
		static float time;

		/// <summary>
		/// The builder that Application.LoadLevel(index) runs.
		/// </summary>
		public static void RegisterLevel(int index, Action build)
		{
			levels[index] = build;
		}

		/// <summary>
		/// Takes a built object and its children out of the scene: a prefab, for Instantiate to copy.
		/// </summary>
		public static void MakePrefab(GameObject prefab)
		{
			foreach (GameObject g in Subtree(prefab))
			{
				g.inScene = false;
				all.Remove(g);
			}
		}

		/// <summary>
		/// A fresh start of the program: every object goes, persistent ones too, then the level loads.
		/// </summary>
		public static void Launch(int index)
		{
			foreach (GameObject g in all.ToList())
				Remove(g);
			routines.Clear();
			touching.Clear();
			destroyQueue.Clear();
			levelToLoad = -1;
			Time.timeScale = 1;
			Random.Seed();
			Load(index);
		}

		static void Load(int index)
		{
			foreach (GameObject g in all.ToList())
			{
				if (!Root(g).persistent)
					Remove(g);
			}
			loading = true;
			levels[index]();
			loading = false;
			foreach (GameObject g in all.Where(g => g.transform.parent == null).ToList())
				Wake(g);
			EndOfFrame();
		}

		/// <summary>
		/// One frame: Start, triggers, Update, coroutines and animations, then what was destroyed
		/// goes and a level asked for loads.
		/// </summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			List<MonoBehaviour> pending;
			while ((pending = Live().Where(b => !b.started).ToList()).Count > 0)
			{
				foreach (MonoBehaviour b in pending)
				{
					if (b.live && !b.started)
					{
						b.started = true;
						Call(b, "Start");
					}
				}
			}
			Triggers();
			foreach (MonoBehaviour b in Live().ToList())
			{
				if (b.live && b.started && !b.destroyed)
					Call(b, "Update");
			}
			foreach (Routine r in routines.ToList())
			{
				if (r.owner == null || !r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (time >= r.resumeAt - 0.0001f)
					Step(r);
			}
			foreach (Animation a in Active().SelectMany(g => g.GetComponents<Animation>()))
				a.Advance(Time.deltaTime);
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			foreach (GameObject g in destroyQueue.ToList())
			{
				g.transform.parent = null;
				foreach (GameObject d in Subtree(g))
					Remove(d);
			}
			destroyQueue.Clear();
			if (levelToLoad >= 0)
			{
				int index = levelToLoad;
				levelToLoad = -1;
				Load(index);
			}
		}

		static void Remove(GameObject g)
		{
			g.destroyed = true;
			g.transform.destroyed = true;
			foreach (Component c in g.components)
				c.destroyed = true;
			all.Remove(g);
		}

		static GameObject Root(GameObject g)
		{
			return g.transform.parent == null ? g : Root(g.transform.parent.gameObject);
		}

		static List<GameObject> Subtree(GameObject g)
		{
			List<GameObject> list = new List<GameObject> { g };
			foreach (Transform child in g.transform)
				list.AddRange(Subtree(child.gameObject));
			return list;
		}

		static IEnumerable<GameObject> Active()
		{
			return all.Where(g => !g.destroyed && g.activeInHierarchy).ToList();
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.live);
		}

		/// <summary>
		/// Awake once an object is first active, OnEnable each time a script becomes active and
		/// enabled; nothing while a level is being built or for a prefab.
		/// </summary>
		internal static void Wake(GameObject g)
		{
			if (loading || !g.inScene)
				return;
			foreach (GameObject o in Subtree(g))
			{
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
				{
					if (o.activeInHierarchy && !b.awoken)
					{
						b.awoken = true;
						Call(b, "Awake");
					}
					bool on = o.activeInHierarchy && b.isEnabled;
					if (on && !b.live)
					{
						b.live = true;
						Call(b, "OnEnable");
					}
					else if (!on)
						b.live = false;
				}
			}
		}

		/// <summary>
		/// Each pair of enabled sphere colliders on active objects that starts to overlap sends
		/// OnTriggerEnter to both objects; a collider disabled meanwhile is skipped.
		/// </summary>
		static void Triggers()
		{
			List<Collider> colliders = Active().SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();
			HashSet<(int, int)> now = new HashSet<(int, int)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (!a.enabled || !b.enabled || Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
						continue;
					now.Add((a.id, b.id));
					if (!touching.Contains((a.id, b.id)))
					{
						Send(a.gameObject, "OnTriggerEnter", b);
						Send(b.gameObject, "OnTriggerEnter", a);
					}
				}
			}
			touching = now;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			if (!r.body.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeAt = time + (wait == null ? 0 : wait.seconds);
		}

		internal static bool Send(GameObject g, string method, params object[] args)
		{
			bool received = false;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				received |= Call(b, method, args);
			return received;
		}

		static bool Call(MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}
	}
}
