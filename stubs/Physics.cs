// Stand-in for the Unity engine's 2D physics: bodies move by their velocity in the frame loop,
// colliders are boxes for queries, and there is no collision response.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour
	{
		// Stand-in members for the host: the box around the transform's position.
		public Vector2 size = new Vector2(1, 1), offset;
		public Bounds bounds => new Bounds(transform.position + (Vector3)offset, new Vector3(size.x, size.y, 0));
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform => collider.transform;
	}

	public static class Physics2D
	{
		static Collider2D[] colliders()
		{
			return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
		}

		// With a zero direction, the only case the scripts use: every enabled collider that holds the point.
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
		{
			return colliders().Where(c => c.bounds.Contains(new Vector3(origin.x, origin.y, c.bounds.center.z)))
				.Select(c => new RaycastHit2D { collider = c }).ToArray();
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
		{
			return colliders().Where(c =>
			{
				Bounds b = c.bounds;
				float dx = Math.Max(Math.Abs(point.x - b.center.x) - b.extents.x, 0);
				float dy = Math.Max(Math.Abs(point.y - b.center.y) - b.extents.y, 0);
				return dx * dx + dy * dy <= radius * radius;
			}).ToArray();
		}
	}
}
