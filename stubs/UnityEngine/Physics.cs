// Unity engine stand-in: ray casts against the enabled box colliders of active objects.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public struct Ray
	{
		private Vector3 m_Origin;
		private Vector3 m_Direction;

		internal Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin
		{
			get { return m_Origin; }
		}

		public Vector3 direction
		{
			get { return m_Direction; }
		}

		public Vector3 GetPoint(float distance)
		{
			return m_Origin + m_Direction * distance;
		}
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal Vector3 m_Point;
		internal float m_Distance;

		public Transform transform
		{
			get { return m_Collider == null ? null : m_Collider.transform; }
		}

		public Vector3 point
		{
			get { return m_Point; }
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, Mathf.Infinity);
		}

		// The nearest box (in its object's world position, rotation and scale) that the ray enters from outside.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			foreach (GameObject go in EngineLoop.s_Objects.ToArray())
			{
				if (!go.IsRunning())
				{
					continue;
				}
				// Only box colliders are tested here, unlike Unity, whose ray casts also hit
				// sphere, capsule, mesh and other colliders.
				foreach (BoxCollider box in go.GetComponents<BoxCollider>())
				{
					if (!box.m_Enabled)
					{
						continue;
					}
					Transform t = box.transform;
					Vector3 origin = t.InverseTransformPoint(ray.origin);
					Vector3 through = t.InverseTransformPoint(ray.origin + ray.direction);
					float hit = Enter(origin, through - origin, box.size * -0.5f, box.size * 0.5f);
					if (hit >= 0.0f && hit <= best)
					{
						best = hit;
						hitInfo.m_Collider = box;
						hitInfo.m_Point = ray.origin + ray.direction * hit;
						hitInfo.m_Distance = hit;
					}
				}
			}
			return hitInfo.m_Collider != null;
		}

		// Slab test in the box's own space; the ray parameter is the same in both spaces. -1 when missed or inside.
		private static float Enter(Vector3 origin, Vector3 direction, Vector3 min, Vector3 max)
		{
			float near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			float[] o = { origin.x, origin.y, origin.z };
			float[] d = { direction.x, direction.y, direction.z };
			float[] lo = { min.x, min.y, min.z };
			float[] hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
					{
						return -1.0f;
					}
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i];
				float t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || near < 0.0f)
			{
				return -1.0f;
			}
			return near;
		}
	}
}
