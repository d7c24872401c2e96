// Stand-in for the Unity engine: box colliders, ray and sphere casts, and the rigid body's kept values.
using System;

namespace UnityEngine
{
	// An axis-aligned box: center and size, scaled by the transform's localScale.
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal void Box(out Vector3 worldCenter, out Vector3 halfSize)
		{
			// Only the local scale counts and rotation is ignored here, unlike Unity, where the
			// box follows the world scale and rotation of the whole hierarchy.
			Vector3 scale = transform.localScale;
			worldCenter = transform.position + Vector3.Scale(center, scale);
			halfSize = Vector3.Scale(size, scale) / 2;
			for (int axis = 0; axis < 3; axis++) halfSize[axis] = Math.Abs(halfSize[axis]);
		}
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;

		/// <summary>
		/// The empty body ignores the torque, unlike Unity, where it spins the body.
		/// </summary>
		public void AddTorque(float x, float y, float z) { }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast(origin, 0, direction, out hitInfo, maxDistance, layerMask);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast(origin, radius, direction, out hitInfo, maxDistance, layerMask);
		}

		// The nearest box, widened by the radius, that the ray enters within maxDistance; boxes on
		// layers outside the mask, and boxes that hold the origin, are left out.
		static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			direction.Normalize();
			bool found = false;
			foreach (Collider c in Engine.Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.Box(out Vector3 boxCenter, out Vector3 half);
				half += Vector3.one * radius;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				Vector3 normal = Vector3.zero;
				bool inside = true, miss = false;
				for (int axis = 0; axis < 3; axis++)
				{
					float offset = origin[axis] - boxCenter[axis];
					if (Math.Abs(offset) >= half[axis]) inside = false;
					if (Math.Abs(direction[axis]) < 1e-6f)
					{
						if (Math.Abs(offset) >= half[axis]) miss = true;
						continue;
					}
					float t1 = (-half[axis] - offset) / direction[axis], t2 = (half[axis] - offset) / direction[axis];
					if (Math.Min(t1, t2) > enter)
					{
						enter = Math.Min(t1, t2);
						normal = Vector3.zero;
						normal[axis] = direction[axis] > 0 ? -1 : 1;
					}
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (inside || miss || direction.magnitude == 0 || enter > exit || enter < 0 || enter > maxDistance) continue;
				if (found && enter >= hitInfo.distance) continue;
				found = true;
				hitInfo.distance = enter;
				hitInfo.normal = normal;
				hitInfo.point = origin + direction * enter - normal * radius;
			}
			return found;
		}
	}
}
