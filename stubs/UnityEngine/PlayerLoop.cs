// Stand-in for the game engine's player loop, plus the host API: frames, messages, Invoke, coroutines, scenes and the scene fill.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal sealed class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due;
		}

		internal sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator it;
			public string name;
			public bool done, endOfFrame;
			public int frame;
			public double until;
			public Routine waitFor;
		}

		const double Eps = 1e-5;
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static float FrameTime = 1 / 30f;
		public static bool QuitRequested;

		internal static bool InFrame, Building;
		internal static int? PendingLevel;
		internal static readonly List<GameObject> World = new List<GameObject>();
		internal static readonly List<Object> PendingDestroy = new List<Object>();
		internal static readonly List<Invocation> Invokes = new List<Invocation>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		public static IEnumerable<GameObject> Roots => World.Where(g => g.transform.parent is null).ToArray();

		public static void RegisterScene(int index, Action build) => scenes[index] = build;

		public static void Run(float seconds)
		{
			for (double t = 0; t + 1e-6 < seconds; t += FrameTime)
			{
				Frame();
			}
		}

		public static void Frame()
		{
			if (InFrame)
			{
				throw new InvalidOperationException("PlayerLoop.Frame called inside a frame");
			}
			InFrame = true;
			try
			{
				Time.Advance(FrameTime);
				Input.BeginFrame();
				List<MonoBehaviour> all = Behaviours();
				StartNew(all);
				foreach (MonoBehaviour b in all)
				{
					if (Live(b) && b.started)
					{
						Send(b, "Update");
					}
				}
				foreach (Invocation i in Invokes.Where(i => Time.now >= i.due - Eps).OrderBy(i => i.due).ToList())
				{
					if (Invokes.Remove(i) && !i.target.destroyed)
					{
						// A method that cannot be found is skipped silently; Unity logs that the
						// invoke couldn't be called.
						Send(i.target, i.method);
					}
				}
				StepRoutines(false);
				foreach (MonoBehaviour b in all)
				{
					if (Live(b) && b.started)
					{
						Send(b, "LateUpdate");
					}
				}
				// What this frame showed starts before the next input reaches it.
				StartNew(Behaviours());
				StepRoutines(true);
				while (PendingDestroy.Count > 0)
				{
					Object[] list = PendingDestroy.ToArray();
					PendingDestroy.Clear();
					foreach (Object o in list)
					{
						DestroyNow(o);
					}
				}
				InFrame = false;
				if (PendingLevel is int level)
				{
					PendingLevel = null;
					LoadLevel(level);
				}
			}
			finally
			{
				InFrame = false;
				Input.EndFrame();
			}
		}

		static void StartNew(List<MonoBehaviour> all)
		{
			foreach (MonoBehaviour b in all)
			{
				if (Live(b) && b.awoken && !b.started)
				{
					b.started = true;
					if (Send(b, "Start") is IEnumerator e)
					{
						b.StartCoroutine(e);
					}
				}
			}
		}

		// Destroys everything without messages and clears all loop state (for use between tests).
		public static void Reset()
		{
			foreach (GameObject g in World)
			{
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
			World.Clear();
			PendingDestroy.Clear();
			Invokes.Clear();
			pendingAwake.Clear();
			StopRoutines(r => true);
			PendingLevel = null;
			InFrame = Building = QuitRequested = false;
			Application.loadedLevel = 0;
			Time.Reset();
			Input.Reset();
		}

		public static void SendFocus(bool focus)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.destroyed)
				{
					Send(b, "OnApplicationFocus", focus);
				}
			}
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject g in World.ToArray())
			{
				list.AddRange(g.components.OfType<MonoBehaviour>());
			}
			return list;
		}

		static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.go.InHierarchy;

		// Most derived declaration wins; argc -1 accepts 0 or 1 parameter.
		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			if (methods.TryGetValue((type, name, argc), out MethodInfo found))
			{
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethods(AnyInstance).FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition
					&& (argc < 0 ? m.GetParameters().Length <= 1 : m.GetParameters().Length == argc));
			}
			return methods[(type, name, argc)] = found;
		}

		/// <summary>
		/// Exceptions from game methods are rethrown unwrapped and end the current Frame call,
		/// whereas Unity logs them and goes on with the next callback.
		/// </summary>
		internal static object Call(MethodInfo m, object target, object[] args) => m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

		internal static object Send(Component target, string name, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), name, args.Length);
			return m == null ? null : Call(m, target, args);
		}

		static void Awake(MonoBehaviour b)
		{
			if (!b.awoken && !b.destroyed)
			{
				b.awoken = true;
				// Unity follows Awake with OnEnable; this loop never sends OnEnable.
				Send(b, "Awake");
			}
		}

		internal static void Added(MonoBehaviour b)
		{
			if (Building)
			{
				pendingAwake.Add(b);
			}
			else if (b.go.InHierarchy)
			{
				Awake(b);
			}
		}

		internal static void Activated(GameObject g)
		{
			if (!Building)
			{
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
				{
					Awake(b);
				}
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed)
			{
				return;
			}
			if (o is GameObject g)
			{
				List<GameObject> sub = g.Subtree();
				foreach (GameObject s in sub)
				{
					foreach (MonoBehaviour b in s.components.OfType<MonoBehaviour>().ToArray())
					{
						if (b.awoken && !b.destroyed)
						{
							// Unity sends OnDisable before OnDestroy; here OnDestroy comes alone.
							Send(b, "OnDestroy");
						}
					}
				}
				g.transform.SetParent(null, false);
				foreach (GameObject s in sub)
				{
					s.destroyed = true;
					s.components.ForEach(c => c.destroyed = true);
					World.Remove(s);
				}
			}
			else if (o is Component c)
			{
				// Destroying a Transform is ignored silently here; Unity refuses it too but logs
				// an error.
				if (c is Transform)
				{
					return;
				}
				if (c is MonoBehaviour b && b.awoken)
				{
					Send(b, "OnDestroy");
				}
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else
			{
				o.destroyed = true;
			}
			Invokes.RemoveAll(i => i.target.destroyed);
			StopRoutines(r => r.owner.destroyed);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator it, string name)
		{
			if (!owner.go.InHierarchy || owner.destroyed)
			{
				Debug.LogWarning("Coroutine couldn't be started: " + owner.name + " is inactive");
				return null;
			}
			var r = new Routine { owner = owner, it = it, name = name };
			routines.Add(r);
			Step(r);
			return new Coroutine(r);
		}

		internal static void StopRoutines(Predicate<Routine> match)
		{
			foreach (Routine r in routines.FindAll(match))
			{
				r.done = true;
			}
			routines.RemoveAll(r => r.done);
		}

		static void StepRoutines(bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.done || r.endOfFrame != endOfFrame)
				{
					continue;
				}
				if (r.owner.destroyed || !r.owner.go.InHierarchy)
				{
					StopRoutines(x => x == r);
				}
				else if (endOfFrame || (Time.frameCount >= r.frame && Time.now >= r.until - Eps && (r.waitFor == null || r.waitFor.done)))
				{
					Step(r);
				}
			}
		}

		// Runs the routine to its next yield and records what it waits for.
		static void Step(Routine r)
		{
			r.frame = 0;
			r.until = 0;
			r.endOfFrame = false;
			r.waitFor = null;
			bool more;
			try
			{
				more = r.it.MoveNext();
			}
			catch
			{
				StopRoutines(x => x == r);
				throw;
			}
			if (!more)
			{
				StopRoutines(x => x == r);
				return;
			}
			switch (r.it.Current)
			{
				case WaitForSeconds w:
					r.until = Time.now + w.seconds;
					r.frame = Time.frameCount + 1;
					break;
				case WaitForEndOfFrame _:
					r.endOfFrame = true;
					break;
				case Coroutine c:
					r.waitFor = c.routine;
					break;
				case IEnumerator e:
					r.waitFor = StartRoutine(r.owner, e, null)?.routine;
					break;
				default:
					r.frame = Time.frameCount + 1;
					break;
			}
		}

		// Application.LoadLevel's work: clear the scene, build the new one, fill it, then wake it.
		internal static void LoadLevel(int index)
		{
			foreach (GameObject g in Roots)
			{
				if (!g.keep)
				{
					DestroyNow(g);
				}
			}
			var kept = new HashSet<GameObject>(World);
			Application.loadedLevel = index;
			Building = true;
			try
			{
				// An index with no registered build leaves an empty scene, as the old one is
				// already destroyed; Unity logs an error for an unknown level and keeps the
				// current scene.
				if (scenes.TryGetValue(index, out Action build))
				{
					build();
				}
				foreach (GameObject g in Roots)
				{
					if (!kept.Contains(g))
					{
						Fill(g);
					}
				}
			}
			finally
			{
				Building = false;
			}
			MonoBehaviour[] wake = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (MonoBehaviour b in wake)
			{
				if (b.go.InHierarchy)
				{
					Awake(b);
				}
			}
		}

		// The scene fill: blank children for the null public Component/GameObject fields.
		public static void Fill(GameObject root)
		{
			foreach (GameObject g in root.Subtree())
			{
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
				{
					FillFields(b, 0);
				}
			}
		}

		static void FillFields(MonoBehaviour b, int depth)
		{
			var made = new List<MonoBehaviour>();
			foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(HideInInspector), true))
				{
					continue;
				}
				Type ft = f.FieldType;
				Type et = ft.IsArray && ft.GetArrayRank() == 1 ? ft.GetElementType()
					: ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
				object v = f.GetValue(b);
				if (et == null)
				{
					if (v is null && Fillable(ft, b))
					{
						f.SetValue(b, Blank(b, ft, f.Name, made));
					}
				}
				else if (v is null && SceneType(et))
				{
					f.SetValue(b, ft.IsArray ? Array.CreateInstance(et, 0) : Activator.CreateInstance(ft));
				}
				else if (v is IList list && Fillable(et, b))
				{
					for (int i = 0; i < list.Count; i++)
					{
						if (list[i] is null)
						{
							list[i] = Blank(b, et, f.Name + i, made);
						}
					}
				}
			}
			if (depth < 4)
			{
				made.ForEach(m => FillFields(m, depth + 1));
			}
		}

		static bool SceneType(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
		static bool Fillable(Type t, MonoBehaviour owner) => SceneType(t) && !t.IsAbstract && !t.IsAssignableFrom(owner.GetType());

		static object Blank(MonoBehaviour owner, Type t, string name, List<MonoBehaviour> made)
		{
			var g = new GameObject(name);
			g.transform.SetParent(owner.transform, false);
			if (t == typeof(GameObject))
			{
				return g;
			}
			Component c = g.AddComponent(t);
			if (c is MonoBehaviour m)
			{
				made.Add(m);
			}
			return c;
		}

		// Object.Instantiate: a deep copy of a GameObject (or of a component's object), references inside remapped.
		internal static Object Instantiate(Object original)
		{
			if (original is Component oc)
			{
				var clone = (GameObject)Instantiate(oc.gameObject);
				return clone.components[oc.gameObject.components.IndexOf(oc)];
			}
			if (original is not GameObject src)
			{
				var copy = original.CloneAsset();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component, Component)>();
			GameObject root = CloneNode(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = src.transform.position;
			root.transform.localRotation = src.transform.rotation;
			foreach ((Component from, Component to) in pairs)
			{
				CopyFields(from, to, map);
			}
			foreach (GameObject g in root.Subtree())
			{
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
				{
					Added(b);
				}
			}
			return root;
		}

		static GameObject CloneNode(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var g = new GameObject(src.name) { selfActive = src.selfActive };
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			g.transform.SetParent(parent, false);
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform)
				{
					continue;
				}
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform t in src.transform.children.ToArray())
			{
				CloneNode(t.gameObject, g.transform, map, pairs);
			}
			return g;
		}

		// Field values copied one by one; arrays and lists get new containers; delegates and [NonSerialized] are not copied.
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(AnyInstance))
				{
					// Private fields without [SerializeField] are copied too; Unity copies only
					// serialized fields and leaves the others at their initial values.
					if (!f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						f.SetValue(to, Remap(f.GetValue(from), map));
					}
				}
			}
			if (from is Behaviour b)
			{
				((Behaviour)to).enabled = b.enabled;
			}
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v is null)
			{
				return null;
			}
			if (map.TryGetValue(v, out object n))
			{
				return n;
			}
			if (v is Array a && a.Rank == 1)
			{
				var c = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
				{
					for (int i = 0; i < c.Length; i++)
					{
						c.SetValue(Remap(a.GetValue(i), map), i);
					}
				}
				return c;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var c = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l)
				{
					c.Add(Remap(e, map));
				}
				return c;
			}
			// Any other reference, such as a dictionary or a [Serializable] class instance, is
			// shared by original and clone; Unity gives the clone its own copy of a serializable
			// class and does not carry dictionaries over.
			return v;
		}
	}
}
