// Stand-in for the game engine's Component, Behaviour and MonoBehaviour (Invoke, coroutines), yield instructions and inspector attributes.
using System;
using System.Collections;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly PlayerLoop.Routine routine;

		internal Coroutine(PlayerLoop.Routine routine)
		{
			this.routine = routine;
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go.transform;

		public override string name
		{
			get => go.name;
			set => go.name = value;
		}

		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Changing this sends no OnEnable or OnDisable, unlike Unity; the loop only skips the
		/// Start, Update and LateUpdate of a disabled behaviour.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// Fires after `time` seconds of scaled time, even if the object was deactivated meanwhile.
		public void Invoke(string methodName, float time)
		{
			PlayerLoop.Invokes.Add(new PlayerLoop.Invocation { target = this, method = methodName, due = Time.now + time });
		}

		public void CancelInvoke() => PlayerLoop.Invokes.RemoveAll(i => ReferenceEquals(i.target, this));

		public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartRoutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartNamed(methodName, Array.Empty<object>());
		public Coroutine StartCoroutine(string methodName, object value) => StartNamed(methodName, new[] { value });

		Coroutine StartNamed(string methodName, object[] args)
		{
			var m = PlayerLoop.FindMethod(GetType(), methodName, args.Length);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' not found on " + GetType().Name);
				return null;
			}
			return PlayerLoop.StartRoutine(this, (IEnumerator)PlayerLoop.Call(m, this, args), methodName);
		}

		public void StopCoroutine(string methodName) => PlayerLoop.StopRoutines(r => ReferenceEquals(r.owner, this) && r.name == methodName);
	}
}
