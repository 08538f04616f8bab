// Stand-in for the game engine's UnityEngine.Object and GameObject: names, "fake null" after Destroy, components, activation, Instantiate/Destroy/Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;

		public virtual string name
		{
			get => objName;
			set => objName = value;
		}

		public static Object Instantiate(Object original) => PlayerLoop.Instantiate(original);

		// During a frame the object goes at the end of the frame; outside a frame at once.
		public static void Destroy(Object obj)
		{
			if (obj is null || obj.destroyed)
			{
				return;
			}
			if (!PlayerLoop.InFrame)
			{
				PlayerLoop.DestroyNow(obj);
			}
			else if (!PlayerLoop.PendingDestroy.Contains(obj))
			{
				PlayerLoop.PendingDestroy.Add(obj);
			}
		}

		public static void DestroyObject(Object obj) => Destroy(obj);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g is not null)
			{
				// The whole hierarchy's root is marked, so a child object keeps its entire tree;
				// Unity only takes root objects and warns when given a child.
				g.transform.Root.gameObject.keep = true;
			}
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject g in PlayerLoop.World)
			{
				if (g.InHierarchy)
				{
					foreach (Component c in g.components)
					{
						if (type.IsInstanceOfType(c) && !c.destroyed)
						{
							return c;
						}
					}
				}
			}
			return null;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Gives the short type name, as "Cube (GameObject)", where Unity shows the full one, as
		/// "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() => name + " (" + GetType().Name + ")";
		internal Object CloneAsset() => (Object)MemberwiseClone();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true, keep;

		public Transform transform { get; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform(this);
			components.Add(transform);
			PlayerLoop.World.Add(this);
		}

		public bool active
		{
			get => InHierarchy;
			set => ChangeActive(() => selfActive = value);
		}

		internal bool InHierarchy => selfActive && (transform.parent is null || transform.parent.gameObject.InHierarchy);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform))
			{
				return transform;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb)
			{
				PlayerLoop.Added(mb);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T t)
				{
					return t;
				}
			}
			return default;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			foreach (GameObject g in Subtree())
			{
				if (includeInactive || g.InHierarchy)
				{
					foreach (Component c in g.components)
					{
						if (c is T t)
						{
							list.Add(t);
						}
					}
				}
			}
			return list.ToArray();
		}

		public void SetActiveRecursively(bool state)
		{
			ChangeActive(() =>
			{
				foreach (GameObject g in Subtree())
				{
					g.selfActive = state;
				}
			});
		}

		// Runs a change, then wakes what became active and stops coroutines of what became inactive.
		internal void ChangeActive(Action change)
		{
			List<GameObject> sub = Subtree();
			var was = new bool[sub.Count];
			for (int i = 0; i < sub.Count; i++)
			{
				was[i] = sub[i].InHierarchy;
			}
			change();
			for (int i = 0; i < sub.Count; i++)
			{
				bool now = sub[i].InHierarchy;
				if (now && !was[i])
				{
					PlayerLoop.Activated(sub[i]);
				}
				else if (was[i] && !now)
				{
					PlayerLoop.StopRoutines(r => ReferenceEquals(r.owner.go, sub[i]));
				}
			}
		}

		// This object and its descendants, parents before children, children in order.
		internal List<GameObject> Subtree()
		{
			var list = new List<GameObject> { this };
			for (int i = 0; i < list.Count; i++)
			{
				foreach (Transform t in list[i].transform.children)
				{
					list.Add(t.gameObject);
				}
			}
			return list;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject g in PlayerLoop.World)
			{
				// Names are compared whole, so a path such as "Parent/Child" finds nothing here,
				// whereas Unity's Find follows such paths.
				if (g.name == name && g.InHierarchy)
				{
					return g;
				}
			}
			return null;
		}

		// Calls the method (any access, 0 or 1 parameter) on each component that has it.
		public void SendMessage(string methodName, object value = null)
		{
			// Unlike Unity, no error is logged when no component has the method, and an inactive
			// object still gets the message.
			foreach (Component c in components.ToArray())
			{
				var m = PlayerLoop.FindMethod(c.GetType(), methodName, -1);
				if (m != null && !c.destroyed)
				{
					PlayerLoop.Call(m, c, m.GetParameters().Length == 0 ? null : new[] { value });
				}
			}
		}
	}
}
