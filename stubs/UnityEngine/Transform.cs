// Stand-in for the Unity engine's Transform. World position = parent's world position + parent's
// world z rotation applied to (parent's world scale x local position); world rotation is the sum
// of the local Euler angles, of which only z turns positions (TransformPoint and its inverse): the
// game is 2D and its cards turn on y. Setting the parent keeps the world position, rotation and
// scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos, localAngles, localScl = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			if (ReferenceEquals(newParent, parentTransform)) return;
			Vector3 worldPos = position, worldAngles = eulerAngles, worldScale = lossyScale;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays)
			{
				position = worldPos;
				eulerAngles = worldAngles;
				localScl = newParent == null ? worldScale : Divide(worldScale, newParent.lossyScale);
			}
			Engine.RefreshTree(gameObject);
		}

		internal void CopyLocal(Transform source)
		{
			localPos = source.localPos;
			localAngles = source.localAngles;
			localScl = source.localScl;
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
			return children[index];
		}

		/// <summary>
		/// Only direct children whose name is an exact match are found, whereas Unity's
		/// Transform.Find also follows paths such as "a/b".
		/// </summary>
		public Transform Find(string childName)
		{
			foreach (Transform child in children)
				if (child.name == childName) return child;
			return null;
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 point) { return position + TurnZ(Vector3.Scale(lossyScale, point), eulerAngles.z); }

		public Vector3 InverseTransformPoint(Vector3 point) { return Divide(TurnZ(point - position, -eulerAngles.z), lossyScale); }

		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
		}

		public Vector3 localEulerAngles { get { return localAngles; } set { localAngles = Normalize(value); } }

		public Vector3 eulerAngles
		{
			get { return parentTransform == null ? localAngles : Normalize(parentTransform.eulerAngles + localAngles); }
			set { localAngles = Normalize(parentTransform == null ? value : value - parentTransform.eulerAngles); }
		}

		/// <summary>
		/// The move is in world axes, whereas Unity's Translate by default moves along the object's
		/// own rotated axes.
		/// </summary>
		public void Translate(float x, float y, float z) { position += new Vector3(x, y, z); }

		/// <summary>
		/// relativeTo is ignored and the move is always in world axes, unlike Unity, where
		/// Space.Self moves along the local axes.
		/// </summary>
		public void Translate(Vector3 translation, Space relativeTo = Space.Self) { position += translation; }

		static Vector3 Normalize(Vector3 angles) { return new Vector3(Angle(angles.x), Angle(angles.y), Angle(angles.z)); }

		static float Angle(float a)
		{
			a %= 360f;
			return a < 0 ? a + 360f : a;
		}

		static Vector3 TurnZ(Vector3 v, float degrees)
		{
			if (degrees == 0) return v;
			float cos = Mathf.Cos(degrees * Mathf.Deg2Rad), sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
			return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}
	}

	public class UnityException : System.Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
