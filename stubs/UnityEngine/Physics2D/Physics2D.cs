// Stand-in for Unity's Physics2D: gravity, the fixed-step body mover, triggers, and circle/ray queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit2D
	{
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider2D collider { get; internal set; }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0f, -9.81f);

		// Trigger pairs that overlapped after the previous step.
		private static HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();

		//------------------------------------------------//

		public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask)
		{
			int count = 0;
			foreach (var col in Colliders(layerMask))
			{
				if (count == results.Length)
					break;
				Vector2 p, n;
				float depth;
				if (col.Touch(point, radius, out p, out n, out depth))
					results[count++] = col;
			}
			return count;
		}

		public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
		{
			return Cast(origin, radius, direction, results, distance, layerMask);
		}

		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
		{
			return Cast(origin, 0f, direction, results, distance, layerMask);
		}

		// A zero direction only looks for overlaps. A shape that holds the start is hit at distance 0
		// (a ray: at the origin, facing back along the ray).
		private static int Cast(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
		{
			float len = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
			var dir = len > 1e-6f ? new Vector2(direction.x / len, direction.y / len) : new Vector2(0f, 0f);
			var hits = new List<RaycastHit2D>();
			foreach (var col in Colliders(layerMask))
			{
				Vector2 point, normal;
				float depth, t;
				if (col.Touch(origin, radius, out point, out normal, out depth))
				{
					if (radius == 0f)
					{
						point = origin;
						normal = new Vector2(-dir.x, -dir.y);
					}
					hits.Add(new RaycastHit2D { point = point, normal = normal, distance = 0f, collider = col });
				}
				else if (len > 1e-6f && col.Sweep(origin, radius, dir, distance, out t, out normal))
				{
					point = new Vector2(origin.x + dir.x * t - normal.x * radius, origin.y + dir.y * t - normal.y * radius);
					hits.Add(new RaycastHit2D { point = point, normal = normal, distance = t, collider = col });
				}
			}
			int count = 0;
			foreach (var hit in hits.OrderBy(h => h.distance))
			{
				if (count == results.Length)
					break;
				results[count++] = hit;
			}
			return count;
		}

		private static IEnumerable<Collider2D> Colliders(int layerMask)
		{
			return Engine.Components<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);
		}

		//------------------------------------------------//

		// Called by the frame loop after each fixed step's FixedUpdate.
		internal static void Step(float dt)
		{
			var colliders = Engine.Components<Collider2D>().Where(c => c.enabled).ToArray();
			var bodies = Engine.Components<Rigidbody2D>().ToArray();
			foreach (var body in bodies)
			{
				if (body.isKinematic)
				{
					body.position = body.position + body.velocity * dt;
					continue;
				}
				// Unlike Unity's solver, a body here never rotates and has no friction or bounce:
				// contacts only push it out and take away the velocity that points into them.
				body.velocity = body.velocity + gravity * (body.gravityScale * dt);
				var own = colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger).ToArray();
				// Solids ignore layers here, unlike Unity, where the layer collision matrix
				// decides which pairs collide.
				var solids = colliders.Where(c => c.gameObject != body.gameObject && !c.isTrigger).ToArray();
				// Moves in pieces of at most half the body's smallest extent, so it can't pass through.
				float reach = float.PositiveInfinity;
				foreach (BoxCollider2D box in own)
					reach = Math.Min(reach, Math.Min(box.Half.x, box.Half.y));
				var v = body.velocity;
				float move = MathF.Sqrt(v.x * v.x + v.y * v.y) * dt;
				int steps = own.Length == 0 || reach <= 0f ? 1 : Math.Clamp((int)MathF.Ceiling(move / (0.5f * reach)), 1, 64);
				for (int i = 0; i < steps; i++)
				{
					body.position = body.position + body.velocity * (dt / steps);
					Resolve(body, own, solids);
				}
			}
			Triggers(colliders, bodies);
		}

		// Pushes the body out of the deepest overlap, again and again, removing velocity into it.
		private static void Resolve(Rigidbody2D body, Collider2D[] own, Collider2D[] solids)
		{
			for (int k = 0; k < 8; k++)
			{
				float best = 1e-6f;
				var bestNormal = default(Vector2);
				foreach (var a in own)
				{
					foreach (var b in solids)
					{
						Vector2 n;
						float depth;
						if (Penetration(a, b, out n, out depth) && depth > best)
						{
							best = depth;
							bestNormal = n;
						}
					}
				}
				if (best <= 1e-6f)
					return;
				body.position = body.position + bestNormal * best;
				var v = body.velocity;
				float into = v.x * bestNormal.x + v.y * bestNormal.y;
				if (into < 0f)
					body.velocity = v - bestNormal * into;
			}
		}

		// Whether a overlaps b, and the way out for a.
		private static bool Penetration(Collider2D a, Collider2D b, out Vector2 normal, out float depth)
		{
			// Box against box, as axis-aligned boxes.
			var ba = (BoxCollider2D)a;
			var bb = (BoxCollider2D)b;
			Vector2 ca = ba.Center, cb = bb.Center, ha = ba.Half, hb = bb.Half;
			float dx = ca.x - cb.x, dy = ca.y - cb.y;
			float ox = ha.x + hb.x - Math.Abs(dx), oy = ha.y + hb.y - Math.Abs(dy);
			if (ox < oy)
			{
				normal = new Vector2(dx >= 0f ? 1f : -1f, 0f);
				depth = ox;
			}
			else
			{
				normal = new Vector2(0f, dy >= 0f ? 1f : -1f);
				depth = oy;
			}
			return ox > 0f && oy > 0f;
		}

		// Sends OnTriggerEnter2D to both objects of each trigger pair whose overlap began this step.
		private static void Triggers(Collider2D[] colliders, Rigidbody2D[] bodies)
		{
			// Only OnTriggerEnter2D is sent; unlike Unity, this stub sends no OnTriggerStay2D,
			// OnTriggerExit2D or OnCollision messages.
			var bodyObjects = new HashSet<GameObject>(bodies.Select(b => b.gameObject));
			var hasBody = colliders.Select(c => bodyObjects.Contains(c.gameObject)).ToArray();
			var touching = new HashSet<(Collider2D, Collider2D)>();
			var entered = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Length; i++)
			{
				for (int j = i + 1; j < colliders.Length; j++)
				{
					var a = colliders[i];
					var b = colliders[j];
					if ((!a.isTrigger && !b.isTrigger) || (!hasBody[i] && !hasBody[j]) || a.gameObject == b.gameObject)
						continue;
					Vector2 n;
					float depth;
					if (!Penetration(a, b, out n, out depth))
						continue;
					touching.Add((a, b));
					if (!_touching.Contains((a, b)) && !_touching.Contains((b, a)))
						entered.Add((a, b));
				}
			}
			_touching = touching;
			foreach (var (a, b) in entered)
			{
				if (a != null && b != null)
					a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
				if (a != null && b != null)
					b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
			}
		}

		//------------------------------------------------//

		internal static Vector2 Rotate(Vector2 v, float angle)
		{
			if (angle == 0f)
				return v;
			float cos = MathF.Cos(angle), sin = MathF.Sin(angle);
			return new Vector2(cos * v.x - sin * v.y, sin * v.x + cos * v.y);
		}
	}
}
