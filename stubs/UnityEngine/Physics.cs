// Stands in for the Unity engine: a small physics of axis-aligned boxes (colliders, rigidbodies, character controllers,
// raycasts and the trigger/collision messages).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Bounds LocalBox() { return new Bounds(Vector3.zero, Vector3.one); }
		// World box: the local box's corners through the transform.
		public Bounds bounds
		{
			// Computed even for a disabled collider or inactive object, whereas Unity gives an
			// empty box then.
			get
			{
				Bounds l = LocalBox(); Transform t = transform;
				Bounds b = new Bounds(t.TransformPoint(l.center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(t.TransformPoint(l.center + Vector3.Scale(l.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
				return b;
			}
		}
		public Rigidbody attachedRigidbody { get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; } }
		public Vector3 ClosestPointOnBounds(Vector3 p) { Bounds b = bounds; return Vector3.Max(b.min, Vector3.Min(b.max, p)); }
	}


	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
		internal override Bounds LocalBox() { return new Bounds(center, size); }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f, height = 2f;
		// Upright.
		internal override Bounds LocalBox() { return new Bounds(center, new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2)); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true, isKinematic, detectCollisions = true;
	}

	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float height = 2f;
		/// <summary>
		/// Fixed values here, whereas Unity's CharacterController has settable radius and
		/// stepOffset properties with these defaults.
		/// </summary>
		const float radius = 0.5f, stepOffset = 0.3f;
		[NonSerialized] CollisionFlags flags;
		public bool isGrounded { get { return (flags & CollisionFlags.Below) != 0; } }
		internal override Bounds LocalBox() { return new Bounds(center, new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2)); }

		// Moves along x, z, then y, stopping at solid boxes (climbing ones no higher than stepOffset); isGrounded when a
		// downward move is stopped.
		public CollisionFlags Move(Vector3 motion)
		{
			flags = CollisionFlags.None;
			Vector3 start = transform.position;
			Bounds b = bounds;
			List<Collider> solids = Physics.Live().Where(c => !c.isTrigger && c != this && !c.transform.IsChildOf(transform)).ToList();
			Vector3 moved = Vector3.zero;
			List<Collider> hits = new List<Collider>();
			float stepUp = 0;
			foreach (int a in new[] { 0, 2, 1 })
			{
				if (a == 1 && stepUp > 0) { b.center += new Vector3(0, stepUp, 0); moved.y += stepUp; }
				float d = motion[a];
				if (d == 0) continue;
				Vector3 shift = Vector3.zero; shift[a] = d;
				Bounds nb = b; nb.center += shift;
				float allowed = d;
				foreach (Collider c in solids)
				{
					Bounds cb = c.bounds;
					if (!Physics.Overlap(nb, cb, -1e-4f)) continue;
					if (a != 1 && Physics.Overlap(b, cb, -1e-4f)) continue;
					if (a == 1)
					{
						if (d < 0) { allowed = Math.Max(allowed, cb.max.y - b.min.y); flags |= CollisionFlags.Below; }
						else { allowed = Math.Min(allowed, cb.min.y - b.max.y); flags |= CollisionFlags.Above; }
					}
					else
					{
						float rise = cb.max.y - b.min.y;
						if (rise > 0 && rise <= stepOffset) { stepUp = Math.Max(stepUp, rise); continue; }
						if (d > 0) allowed = Math.Min(allowed, cb.min[a] - b.max[a]); else allowed = Math.Max(allowed, cb.max[a] - b.min[a]);
						flags |= CollisionFlags.Sides;
					}
					hits.Add(c);
				}
				if (a != 1 && Math.Sign(allowed) != Math.Sign(d)) allowed = 0;
				shift[a] = allowed; b.center += shift; moved[a] += allowed;
			}
			transform.position = start + moved;
			foreach (Collider h in hits) Engine.Notify(go, "OnControllerColliderHit", new ControllerColliderHit { collider = h });
			return flags;
		}
	}

	// Sent by CharacterController.Move for each solid box it was stopped at.
	public class ControllerColliderHit { public Collider collider; }

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public struct ContactPoint { public Vector3 point; }

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;   // all but Ignore Raycast
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider, bool)> contacts = new HashSet<(Collider, Collider, bool)>();

		internal static void Reset() { gravity = new Vector3(0, -9.81f, 0); contacts.Clear(); }

		internal static IEnumerable<Collider> Live()
		{
			foreach (GameObject g in Engine.objects) if (g.live) foreach (Component c in g.comps) if (c is Collider k && k.enabled) yield return k;
		}

		internal static bool Overlap(Bounds a, Bounds b, float eps)
		{
			Vector3 p = a.min, q = a.max, r = b.min, s = b.max;
			return p.x < s.x + eps && q.x > r.x - eps && p.y < s.y + eps && q.y > r.y - eps && p.z < s.z + eps && q.z > r.z - eps;
		}

		// ---- queries ----
		internal static bool Hit(Collider c, Vector3 origin, Vector3 dir, float max, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			dir = dir.normalized;
			Bounds b = c.bounds; Vector3 mn = b.min, mx = b.max;
			float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
			for (int a = 0; a < 3; a++)
			{
				if (Math.Abs(dir[a]) < 1e-9f) { if (origin[a] < mn[a] || origin[a] > mx[a]) return false; continue; }
				float ta = (mn[a] - origin[a]) / dir[a], tb = (mx[a] - origin[a]) / dir[a];
				t0 = Math.Max(t0, Math.Min(ta, tb));
				t1 = Math.Min(t1, Math.Max(ta, tb));
			}
			if (t0 > t1 || t0 < 0 || t0 > max || float.IsNegativeInfinity(t0)) return false;
			hit = new RaycastHit { collider = c, distance = t0, point = origin + dir * t0 };
			return true;
		}

		// The nearest box hit (every object is on layer 0).
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default(RaycastHit);
			bool any = false;
			foreach (Collider c in Live().ToList())
				if ((layerMask & 1) != 0 && Hit(c, origin, direction, maxDistance, out RaycastHit h) && (!any || h.distance < hitInfo.distance)) { hitInfo = h; any = true; }
			return any;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }

		// ---- the fixed step ----
		static object Body(Collider c)
		{
			if (c is CharacterController) return c;
			Rigidbody r = c.attachedRigidbody;
			return r != null && r.detectCollisions ? r : null;
		}

		internal static void Step(float dt)
		{
			List<Collider> live = Live().ToList();
			// Rigidbodies: gravity and velocity, then pushed out of solid boxes they entered (no other solver).
			foreach (Rigidbody r in Engine.objects.Where(g => g.live).SelectMany(g => g.comps.OfType<Rigidbody>()).ToList())
			{
				if (r.isKinematic || r.destroyed) continue;
				if (r.useGravity) r.velocity += gravity * dt;
				r.transform.position += r.velocity * dt;
				if (!r.detectCollisions) continue;
				foreach (Collider mine in live.Where(c => !c.isTrigger && c.attachedRigidbody == r))
					foreach (Collider other in live)
					{
						if (other.isTrigger || other.attachedRigidbody == r) continue;
						Bounds a = mine.bounds, b = other.bounds;
						if (!Overlap(a, b, -1e-4f)) continue;
						int axis = 0; float best = float.MaxValue, push = 0;
						for (int i = 0; i < 3; i++)
						{
							float up = b.max[i] - a.min[i], down = a.max[i] - b.min[i];
							if (up < best) { best = up; axis = i; push = up; }
							if (down < best) { best = down; axis = i; push = -down; }
						}
						Vector3 s = Vector3.zero; s[axis] = push;
						r.transform.position += s;
						if (r.velocity[axis] * push < 0) { Vector3 v = r.velocity; v[axis] = 0; r.velocity = v; }
					}
			}

			// Overlapping pairs: a trigger pair needs a rigidbody or character controller on one side, a collision pair a
			// non-kinematic rigidbody on one side (as in Unity).
			HashSet<(Collider, Collider, bool)> now = new HashSet<(Collider, Collider, bool)>();
			List<KeyValuePair<Collider, Bounds>> boxes = live.Select(c => new KeyValuePair<Collider, Bounds>(c, c.bounds)).OrderBy(k => k.Value.min.x).ToList();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count && boxes[j].Value.min.x <= boxes[i].Value.max.x + 1e-3f; j++)
				{
					Collider a = boxes[i].Key, b = boxes[j].Key;
					if (!Overlap(boxes[i].Value, boxes[j].Value, 1e-3f)) continue;
					object ba = Body(a), bb = Body(b);
					if (ba != null && ba == bb) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (trigger ? ba == null && bb == null : !(ba is Rigidbody ra && !ra.isKinematic) && !(bb is Rigidbody rb && !rb.isKinematic)) continue;
					if (a.GetInstanceID() > b.GetInstanceID()) { Collider x = a; a = b; b = x; }
					now.Add((a, b, trigger));
				}
			foreach ((Collider, Collider, bool) p in now) Send(p.Item1, p.Item2, p.Item3, contacts.Contains(p) ? "Stay" : "Enter");
			foreach ((Collider, Collider, bool) p in contacts)
				if (!now.Contains(p) && !p.Item1.destroyed && !p.Item2.destroyed) Send(p.Item1, p.Item2, p.Item3, "Exit");
			contacts = now;
		}

		static void Send(Collider a, Collider b, bool trigger, string phase)
		{
			Deliver(a, b, trigger, phase);
			Deliver(b, a, trigger, phase);
		}

		static void Deliver(Collider self, Collider other, bool trigger, string phase)
		{
			object arg = other;
			if (!trigger) arg = new Collision { collider = other, contacts = new[] { new ContactPoint { point = self.ClosestPointOnBounds(other.bounds.center) } } };
			string name = (trigger ? "OnTrigger" : "OnCollision") + phase;
			Engine.Notify(self.gameObject, name, arg);
			Rigidbody r = self.attachedRigidbody;
			if (r != null && r.gameObject != self.gameObject) Engine.Notify(r.gameObject, name, arg);
		}
	}
}
