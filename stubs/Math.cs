// Stand-in for the Unity engine (UnityEngine): the vectors, rectangles, rays, bounds and ray casts
// that the game's scripts call, plain.
using System;
using System.Linq;

namespace UnityEngine
{
	public record struct Vector2 (float x, float y);

	public record struct Vector3 (float x, float y, float z)
	{
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public float this[int index] { get { return index == 0 ? x : index == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		/// <summary>
		/// A zero vector gives NaN components here, while Unity returns the zero vector when the
		/// magnitude is too small.
		/// </summary>
		public Vector3 normalized { get { return this * (1 / magnitude); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public record struct Rect (float x, float y, float width, float height)
	{
		public bool Contains (Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int (LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }
	}

	public struct Bounds
	{
		public Vector3 center, extents;

		public Bounds (Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size * 0.5f;
		}

		// Slab test: where along the ray it enters the box (0 when it starts inside).
		public bool IntersectRay (Ray ray, out float distance)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float t1 = (center[i] - extents[i] - ray.origin[i]) / ray.direction[i];
				float t2 = (center[i] + extents[i] - ray.origin[i]) / ray.direction[i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			distance = Math.Max (near, 0);
			return near <= far && far >= 0;
		}
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp (t, 0, 1);
		}

		public static float Abs (float f)
		{
			return Math.Abs (f);
		}
	}

	public static class Physics
	{
		// The nearest hit against the bounds of colliders on active objects whose layer is in the mask.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit ();
			foreach (GameObject g in Host.scene.Where (g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0))
			{
				// Hits are tested against each collider's axis-aligned bounds, not its shape as in
				// Unity, so a MeshCollider hits like a box.
				foreach (Collider c in g.components.OfType<Collider> ())
				{
					float d;
					if (c.bounds.IntersectRay (ray, out d) && d <= maxDistance && (hitInfo.collider == null || d < hitInfo.distance))
						hitInfo = new RaycastHit { point = ray.origin + ray.direction * d, distance = d, collider = c };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
