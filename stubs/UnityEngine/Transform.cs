// Stand-in for the game engine's UnityEngine.Transform: local position/rotation/scale, an ordered child list, and world-space conversions.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Vector3 pos, scale = Vector3.one;
		Quaternion rot = Quaternion.identity;
		Transform par;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform(GameObject owner)
		{
			go = owner;
		}

		public Vector3 localPosition
		{
			get => pos;
			set => pos = value;
		}

		public Quaternion localRotation
		{
			get => rot;
			set => rot = value;
		}

		public Vector3 localScale
		{
			get => scale;
			set => scale = value;
		}

		public Vector3 localEulerAngles
		{
			get => rot.eulerAngles;
			set => rot = Quaternion.Euler(value);
		}

		public Vector3 position
		{
			get => par is null ? pos : par.TransformPoint(pos);
			set => pos = par is null ? value : par.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => par is null ? rot : par.rotation * rot;
			set => rot = par is null ? value : Quaternion.Inverse(par.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		public Vector3 forward
		{
			get => rotation * Vector3.forward;
			set => rotation = Quaternion.LookRotation(value);
		}

		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		// Like the engine's `transform.parent = x`: world position, rotation and scale are kept.
		public Transform parent
		{
			get => par;
			set => go.ChangeActive(() => SetParent(value, true));
		}

		internal Transform Root => par is null ? this : par.Root;
		Vector3 LossyScale => par is null ? scale : Vector3.Mul(par.LossyScale, scale);

		internal void SetParent(Transform p, bool keepWorld)
		{
			if (ReferenceEquals(p, par))
			{
				return;
			}
			for (Transform t = p; t is not null; t = t.par)
			{
				if (ReferenceEquals(t, this))
				{
					return;
				}
			}
			Vector3 wp = position, ws = LossyScale;
			Quaternion wr = rotation;
			par?.children.Remove(this);
			par = p;
			p?.children.Add(this);
			if (keepWorld)
			{
				position = wp;
				rotation = wr;
				scale = p is null ? ws : Vector3.Div(ws, p.LossyScale);
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		// Child by name; a path like "a/b" goes down several levels.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t is null)
				{
					return null;
				}
			}
			return t;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = pos + rot * Vector3.Mul(scale, p);
			return par is null ? v : par.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = par is null ? p : par.InverseTransformPoint(p);
			return Vector3.Div(Quaternion.Inverse(rot) * (v - pos), scale);
		}

		public void Translate(float x, float y, float z, Space relativeTo = Space.Self)
		{
			var v = new Vector3(x, y, z);
			position += relativeTo == Space.Self ? rotation * v : v;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
		{
			Quaternion e = Quaternion.Euler(xAngle, yAngle, zAngle);
			if (relativeTo == Space.Self)
			{
				rot = rot * e;
			}
			else
			{
				rotation = e * rotation;
			}
		}

		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f)
			{
				rotation = Quaternion.LookRotation(d);
			}
		}
	}
}
