// Stand-in for the Unity engine's 2D physics: bodies under gravity that come to rest on solid
// colliders they fall onto, OnTriggerEnter2D when two boxes start to overlap (one a trigger, one
// with a body), OverlapCircle, and OnParticleCollision from a playing ParticleSystem whose object
// has a collider (such a collider only serves its particles). Written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D { Force = 0, Impulse = 1 }

	public class Rigidbody2D : Component
	{
		Vector2 force;

		public Vector2 velocity;
		public float gravityScale = 1f;
		public float mass = 1f;
		public bool isKinematic;

		public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
		{
			if (mode == ForceMode2D.Impulse) velocity = velocity + f / mass;
			else force = force + f;
		}

		/// <summary>Stops the body where it is; gravity takes it again on the next step.</summary>
		public void Sleep()
		{
			velocity = Vector2.zero;
			force = Vector2.zero;
		}

		internal void Integrate(float dt)
		{
			if (!isKinematic)
			{
				velocity = velocity + (new Vector2(0, Physics2D.gravity * gravityScale) + force / mass) * dt;
				force = Vector2.zero;
			}
			transform.position += (Vector3)(velocity * dt);
		}
	}

	/// <summary>Plain state: 3D colliders take no part in the 2D world.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Collider2D : Behaviour
	{
		static int count;
		internal readonly int id = ++count;

		public bool isTrigger;

		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					var body = t.GetComponent<Rigidbody2D>();
					if (body != null) return body;
				}
				return null;
			}
		}

		internal virtual void Bounds(out Vector2 min, out Vector2 max)
		{
			min = max = transform.position;
		}

		internal bool Overlaps(Collider2D other)
		{
			Bounds(out Vector2 a0, out Vector2 a1);
			other.Bounds(out Vector2 b0, out Vector2 b1);
			return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		/// <summary>
		/// The box stays axis-aligned whatever the transform's rotation, with only its centre and
		/// scale applied, unlike Unity, whose box turns with the object.
		/// </summary>
		internal override void Bounds(out Vector2 min, out Vector2 max)
		{
			Vector3 center = transform.TransformPoint(offset), scale = transform.lossyScale;
			float w = Math.Abs(size.x * scale.x) / 2, h = Math.Abs(size.y * scale.y) / 2;
			min = new Vector2(center.x - w, center.y - h);
			max = new Vector2(center.x + w, center.y + h);
		}
	}

	public static class Physics2D
	{
		/// <summary>
		/// This is a single vertical acceleration here, where Unity's Physics2D.gravity is a
		/// Vector2 that defaults to (0, -9.81).
		/// </summary>
		public static float gravity = -9.81f;
		internal static readonly HashSet<long> overlaps = new HashSet<long>();

		/// <summary>The first enabled collider on a layer of the mask within radius of point.</summary>
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			foreach (Collider2D c in Active())
			{
				if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
				c.Bounds(out Vector2 min, out Vector2 max);
				float dx = Math.Max(min.x - point.x, Math.Max(0, point.x - max.x));
				float dy = Math.Max(min.y - point.y, Math.Max(0, point.y - max.y));
				if (dx * dx + dy * dy <= radius * radius) return c;
			}
			return null;
		}

		static List<Collider2D> Active()
		{
			var list = new List<Collider2D>();
			foreach (Component c in Host.components)
				if (c is Collider2D col && !col.destroyed && col.enabled && col.gameObject.activeInHierarchy) list.Add(col);
			return list;
		}

		static bool ParticleArea(Collider2D c) { return c.GetComponent<ParticleSystem>() != null; }

		internal static void Step(float dt)
		{
			List<Collider2D> colliders = Active();
			foreach (Component c in Host.components.ToArray())
			{
				if (!(c is Rigidbody2D body) || body.destroyed || !body.gameObject.activeInHierarchy) continue;
				float before = body.transform.position.y;
				body.Integrate(dt);
				if (!body.isKinematic && body.velocity.y <= 0) Land(body, colliders, body.transform.position.y - before);
			}

			var events = new List<KeyValuePair<Collider2D, Collider2D>>();
			var particles = new List<KeyValuePair<Collider2D, Collider2D>>();
			var now = new HashSet<long>();
			int n = colliders.Count;
			var areas = new ParticleSystem[n];
			var bodies = new Rigidbody2D[n];
			for (int i = 0; i < n; i++)
			{
				areas[i] = colliders[i].GetComponent<ParticleSystem>();
				bodies[i] = colliders[i].attachedRigidbody;
			}
			for (int i = 0; i < n; i++)
			{
				for (int j = i + 1; j < n; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (areas[i] != null || areas[j] != null)
					{
						if (areas[i] != null && areas[j] != null) continue;
						int k = areas[i] != null ? i : j;
						Collider2D area = colliders[k], other = k == i ? b : a;
						if (!areas[k].isPlaying || !a.Overlaps(b)) continue;
						long pkey = -((long)area.id << 32 | (uint)other.id);
						now.Add(pkey);
						if (!overlaps.Contains(pkey)) particles.Add(new KeyValuePair<Collider2D, Collider2D>(area, other));
						continue;
					}
					if (!a.isTrigger && !b.isTrigger) continue;
					Rigidbody2D ra = bodies[i], rb = bodies[j];
					if (ra == null && rb == null || ra != null && ra == rb || !a.Overlaps(b)) continue;
					long key = (long)a.id << 32 | (uint)b.id;
					now.Add(key);
					if (!overlaps.Contains(key)) events.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
				}
			}
			overlaps.Clear();
			overlaps.UnionWith(now);
			foreach (var e in events)
			{
				Trigger(e.Key, e.Value);
				Trigger(e.Value, e.Key);
			}
			foreach (var p in particles)
				if (!p.Value.destroyed) Host.Send(p.Value.gameObject, "OnParticleCollision", p.Key.gameObject);
		}

		static void Trigger(Collider2D self, Collider2D other)
		{
			if (self.destroyed || other.destroyed) return;
			Host.Send(self.gameObject, "OnTriggerEnter2D", other);
			Rigidbody2D body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) Host.Send(body.gameObject, "OnTriggerEnter2D", other);
		}

		/// <summary>A falling body whose solid collider crossed the top of a solid, unmoved one rests on it.</summary>
		static void Land(Rigidbody2D body, List<Collider2D> colliders, float fall)
		{
			foreach (Collider2D own in colliders)
			{
				if (own.isTrigger || own.attachedRigidbody != body) continue;
				foreach (Collider2D ground in colliders)
				{
					if (ground.isTrigger || ground == own || ParticleArea(ground)) continue;
					Rigidbody2D other = ground.attachedRigidbody;
					if (other != null && !other.isKinematic) continue;
					own.Bounds(out Vector2 a0, out Vector2 a1);
					ground.Bounds(out Vector2 b0, out Vector2 b1);
					if (a0.x >= b1.x || b0.x >= a1.x || a0.y >= b1.y || a0.y - fall < b1.y - 0.01f) continue;
					body.transform.position += new Vector3(0, b1.y - a0.y, 0);
					body.velocity = new Vector2(body.velocity.x, 0);
					return;
				}
			}
		}
	}
}
