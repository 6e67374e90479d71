// Stand-in for the Unity engine's physics and cameras (UnityEngine): box and capsule colliders
// tested as world-space boxes, ray and sphere casts, trigger entry, 2D point tests, and the
// camera's screen mapping. No forces or gravity are simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;
		internal abstract void LocalBox(out Vector3 center, out Vector3 size);

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c, s;
			LocalBox(out c, out s);
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				// The axis-aligned world box around the eight transformed corners is used, so a
				// rotated collider tests larger than it is, whereas Unity tests the collider's own
				// shape.
				Vector3 p = transform.TransformPoint(c + Vector3.Scale(s / 2, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1)));
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2); }
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
	}

	public class Collider2D : Component { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset, size = new Vector2(1, 1);
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public struct RaycastHit2D
	{
		public Vector2 point;
		public Collider2D collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			return SphereCast(ray, 0, out hit, maxDistance, layerMask);
		}

		// The nearest collider whose box, grown by the radius, the ray enters.
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			Vector3 o = ray.origin, d = ray.direction;
			foreach (Collider c in Engine.Components<Collider>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 min, max;
				c.Bounds(out min, out max);
				float[] lo = { min.x - radius, min.y - radius, min.z - radius }, hi = { max.x + radius, max.y + radius, max.z + radius };
				float[] org = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z };
				// Because t0 starts at zero, a ray that begins inside a box hits it at its origin,
				// whereas Unity's Raycast does not report a collider its origin is inside.
				float t0 = 0, t1 = best;
				for (int a = 0; a < 3 && t0 <= t1; a++)
				{
					if (Math.Abs(dir[a]) < 1e-7f)
					{
						if (org[a] < lo[a] || org[a] > hi[a]) t0 = float.MaxValue;
						continue;
					}
					float ta = (lo[a] - org[a]) / dir[a], tb = (hi[a] - org[a]) / dir[a];
					t0 = Math.Max(t0, Math.Min(ta, tb));
					t1 = Math.Min(t1, Math.Max(ta, tb));
				}
				if (t0 > t1) continue;
				best = t0;
				hit = new RaycastHit { point = o + d * t0, collider = c };
			}
			return hit.collider != null;
		}

		// OnTriggerEnter goes to both objects when a trigger first overlaps another collider.
		internal static void Triggers()
		{
			List<Collider> cs = Engine.Components<Collider>();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
				{
					Collider a = cs[i], b = cs[j];
					// No Rigidbody is required and only OnTriggerEnter is sent, whereas Unity
					// needs a Rigidbody on one of the two objects and also sends OnTriggerStay and
					// OnTriggerExit.
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
					Vector3 amin, amax, bmin, bmax;
					a.Bounds(out amin, out amax);
					b.Bounds(out bmin, out bmax);
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					Engine.Send(a.gameObject, "OnTriggerEnter", b);
					Engine.Send(b.gameObject, "OnTriggerEnter", a);
				}
			touching = now;
		}
	}

	public static class Physics2D
	{
		// With a zero direction the cast is a point test, which is all the game asks of it.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			foreach (BoxCollider2D c in Engine.Components<BoxCollider2D>())
			{
				Vector3 local = c.transform.InverseTransformPoint(new Vector3(origin.x, origin.y, c.transform.position.z));
				if (Math.Abs(local.x - c.offset.x) <= c.size.x / 2 && Math.Abs(local.y - c.offset.y) <= c.size.y / 2)
					return new RaycastHit2D { point = origin, collider = c };
			}
			return new RaycastHit2D();
		}
	}

	public class Camera : Component
	{
		public bool orthographic;
		public float orthographicSize = 5, fieldOfView = 60;

		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.Components<Camera>())
					if (c.tag == "MainCamera") return c;
				return null;
			}
		}

		float aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			float nx = p.x / Screen.width * 2 - 1, ny = p.y / Screen.height * 2 - 1;
			if (orthographic) return new Ray(ScreenToWorldPoint(p), transform.rotation * Vector3.forward);
			float t = (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Ray(transform.position, transform.rotation * new Vector3(nx * t * aspect, ny * t, 1));
		}

		// For the orthographic cameras that the game maps touches with.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float nx = p.x / Screen.width * 2 - 1, ny = p.y / Screen.height * 2 - 1;
			return transform.position + transform.rotation * new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			// Uses the orthographic mapping even for a perspective camera, where Unity divides by
			// depth.
			return new Vector3((l.x / (orthographicSize * aspect) + 1) / 2 * Screen.width, (l.y / orthographicSize + 1) / 2 * Screen.height, l.z);
		}
	}
}
