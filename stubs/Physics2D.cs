// Stand-in for the game engine's 2D physics (UnityEngine): plain boxes with no rotation in
// contacts, gravity, push-out of solid boxes and trigger messages. Not the engine's solver.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D { Force = 0, Impulse = 1 }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public float gravityScale { get; set; } = 1f;
		public float mass { get; set; } = 1f;
		public bool isKinematic { get; set; }

		/// <summary>Force: times the step over mass; Impulse: over mass.</summary>
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			velocity += force * ((mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f) / mass);
		}

		public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
		{
			// Torque is divided by mass here, whereas Unity divides it by the body's rotational
			// inertia.
			angularVelocity += torque * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f) / mass;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }

		internal virtual Vector2 Size { get { return Vector2.one; } }
		internal virtual Vector2 Offset { get { return Vector2.zero; } }

		/// <summary>The world box, scaled by the object's scale.</summary>
		internal void Box(out Vector2 min, out Vector2 max)
		{
			Vector3 scale = transform.lossyScale;
			Vector2 center = (Vector2)transform.position + new Vector2(Offset.x * scale.x, Offset.y * scale.y);
			Vector2 half = new Vector2(Mathf.Abs(Size.x * scale.x), Mathf.Abs(Size.y * scale.y)) * 0.5f;
			min = center - half;
			max = center + half;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		public Vector2 offset { get; set; }

		internal override Vector2 Size { get { return size; } }
		internal override Vector2 Offset { get { return offset; } }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static readonly HashSet<int> s_ignored = new HashSet<int>();
		static Dictionary<long, Collider2D[]> s_touching = new Dictionary<long, Collider2D[]>();

		internal static void Reset()
		{
			s_ignored.Clear();
			s_touching.Clear();
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			int key = System.Math.Min(layer1, layer2) * 64 + System.Math.Max(layer1, layer2);
			if (ignore)
				s_ignored.Add(key);
			else
				s_ignored.Remove(key);
		}

		static bool Ignored(Collider2D a, Collider2D b)
		{
			int l1 = a.gameObject.layer, l2 = b.gameObject.layer;
			return s_ignored.Contains(System.Math.Min(l1, l2) * 64 + System.Math.Max(l1, l2));
		}

		/// <summary>The first collider of a layer in the mask that touches the circle, else null.</summary>
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			foreach (Collider2D c in Colliders())
			{
				if (((layerMask >> c.gameObject.layer) & 1) == 0)
					continue;
				c.Box(out Vector2 min, out Vector2 max);
				float dx = Mathf.Clamp(point.x, min.x, max.x) - point.x, dy = Mathf.Clamp(point.y, min.y, max.y) - point.y;
				if (dx * dx + dy * dy <= radius * radius)
					return c;
			}
			return null;
		}

		static List<Collider2D> Colliders()
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (GameObject go in Engine.s_objects)
				if (go.Live)
					foreach (Component c in go.m_components)
						if (c is Collider2D col && col.enabled && !col.m_destroyed)
							found.Add(col);
			return found;
		}

		static bool Overlap(Collider2D a, Collider2D b, out float dx, out float dy)
		{
			a.Box(out Vector2 minA, out Vector2 maxA);
			b.Box(out Vector2 minB, out Vector2 maxB);
			dx = System.Math.Min(maxA.x, maxB.x) - System.Math.Max(minA.x, minB.x);
			dy = System.Math.Min(maxA.y, maxB.y) - System.Math.Max(minA.y, minB.y);
			return dx > 1e-5f && dy > 1e-5f;
		}

		/// <summary>Gravity, movement and turning, then solid boxes pushed out along the shallower axis.</summary>
		internal static void Simulate(float dt)
		{
			List<Collider2D> colliders = Colliders();
			foreach (GameObject go in Engine.s_objects.ToArray())
			{
				Rigidbody2D body = go.Live ? go.GetComponent<Rigidbody2D>() : null;
				// Kinematic bodies are skipped entirely, so their velocity never moves them. Unity
				// does move a kinematic body by its velocity.
				if (body == null || body.isKinematic)
					continue;
				Transform tr = go.transform;
				body.velocity += gravity * (body.gravityScale * dt);
				tr.position += (Vector3)(body.velocity * dt);
				if (body.angularVelocity != 0)
					tr.rotation = Quaternion.Euler(0, 0, body.angularVelocity * dt) * tr.rotation;
				foreach (Collider2D own in colliders)
				{
					if (own.gameObject != go || own.isTrigger)
						continue;
					foreach (Collider2D other in colliders)
					{
						if (other.gameObject == go || other.isTrigger || Ignored(own, other) || !Overlap(own, other, out float dx, out float dy))
							continue;
						own.Box(out Vector2 minA, out Vector2 maxA);
						other.Box(out Vector2 minB, out Vector2 maxB);
						Vector2 v = body.velocity;
						// Solid contacts only push the body out and zero that part of its
						// velocity. No OnCollisionEnter2D, Stay or Exit message is sent, unlike
						// Unity.
						if (dx < dy)
						{
							tr.position += new Vector3(minA.x + maxA.x < minB.x + maxB.x ? -dx : dx, 0, 0);
							v.x = 0;
						}
						else
						{
							tr.position += new Vector3(0, minA.y + maxA.y < minB.y + maxB.y ? -dy : dy, 0);
							v.y = 0;
						}
						body.velocity = v;
					}
				}
			}
		}

		/// <summary>Enter, Stay and Exit for pairs with a trigger and a Rigidbody2D, to both sides.</summary>
		internal static void SendTriggers()
		{
			List<Collider2D> colliders = Colliders();
			Dictionary<long, Collider2D[]> now = new Dictionary<long, Collider2D[]>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || Ignored(a, b))
						continue;
					// Only a Rigidbody2D on the collider's own object counts. In Unity, a collider
					// also belongs to a Rigidbody2D on a parent object.
					if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)
						continue;
					if (Overlap(a, b, out float dx, out float dy))
						now[a.m_id < b.m_id ? ((long)a.m_id << 32) | (uint)b.m_id : ((long)b.m_id << 32) | (uint)a.m_id] = new[] { a, b };
				}
			}
			Dictionary<long, Collider2D[]> before = s_touching;
			s_touching = now;
			foreach (KeyValuePair<long, Collider2D[]> pair in now)
				Send(pair.Value, before.ContainsKey(pair.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach (KeyValuePair<long, Collider2D[]> pair in before)
				if (!now.ContainsKey(pair.Key))
					Send(pair.Value, "OnTriggerExit2D");
		}

		static void Send(Collider2D[] pair, string message)
		{
			if (pair[0].gameObject.Live)
				Engine.Message(pair[0].gameObject, message, new object[] { pair[1] });
			if (pair[1].gameObject.Live)
				Engine.Message(pair[1].gameObject, message, new object[] { pair[0] });
		}
	}
}
