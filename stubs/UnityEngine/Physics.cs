// Stand-in for the Unity engine's physics queries: Physics.Raycast finds the nearest enabled
// BoxCollider of an active object, an axis-aligned box at its world position (size x world
// scale); as in Unity, a box that holds the ray's origin is not hit.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool enabledField = true;
		public bool enabled { get { return enabledField; } set { enabledField = value; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public class Collision { public Collider collider; }

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider?.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			direction = direction.normalized;
			foreach (GameObject go in Engine.objects)
			{
				if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (!(c is BoxCollider box) || !box.enabled) continue;
					Vector3 scale = go.transform.lossyScale;
					Vector3 center = go.transform.TransformPoint(box.center);
					// The box keeps to the world axes and ignores the object's rotation, whereas
					// Unity's BoxCollider turns with its transform.
					Vector3 half = Vector3.Scale(scale, box.size) / 2;
					half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
					if (Enter(origin, direction, center - half, center + half, out float distance) && distance <= maxDistance && distance < hit.distance)
						hit = new RaycastHit { collider = box, distance = distance, point = origin + direction * distance };
				}
			}
			return hit.collider != null;
		}

		static bool Enter(Vector3 origin, Vector3 direction, Vector3 min, Vector3 max, out float distance)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0; return false; }
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far && near > 0;
		}
	}
}
