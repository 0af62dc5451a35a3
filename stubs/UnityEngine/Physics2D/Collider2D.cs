// Stand-in for Unity's 2D colliders: box shapes in world space (scaled; they turn with z).
using System;

namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		internal Vector2 Center { get { return transform.TransformPoint(offset); } }

		// Circle (c, r) against this shape: false when apart; else the surface point nearest c,
		// the way out for the circle and how deep it is in.
		internal abstract bool Touch(Vector2 c, float r, out Vector2 point, out Vector2 normal, out float depth);

		// Circle (c, r) moving along the unit direction dir: the first contact within max.
		internal abstract bool Sweep(Vector2 c, float r, Vector2 dir, float max, out float t, out Vector2 normal);
	}

	// Only named by a field (GroundedCheckOld); no scene makes one.
	public abstract class CircleCollider2D : Collider2D { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal Vector2 Half
		{
			get { var s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) * 0.5f, Math.Abs(size.y * s.y) * 0.5f); }
		}

		internal float Angle { get { return transform.eulerAngles.z * (MathF.PI / 180f); } }

		internal override bool Touch(Vector2 c, float r, out Vector2 point, out Vector2 normal, out float depth)
		{
			var center = Center;
			var h = Half;
			float a = Angle;
			var p = Physics2D.Rotate(new Vector2(c.x - center.x, c.y - center.y), -a);
			var q = new Vector2(Math.Clamp(p.x, -h.x, h.x), Math.Clamp(p.y, -h.y, h.y));
			Vector2 n;
			if (q.x == p.x && q.y == p.y)
			{
				// The centre is inside: out through the nearest face.
				float fx = h.x - Math.Abs(p.x), fy = h.y - Math.Abs(p.y);
				if (fx < fy)
				{
					n = new Vector2(p.x >= 0f ? 1f : -1f, 0f);
					q = new Vector2(n.x * h.x, p.y);
					depth = fx + r;
				}
				else
				{
					n = new Vector2(0f, p.y >= 0f ? 1f : -1f);
					q = new Vector2(p.x, n.y * h.y);
					depth = fy + r;
				}
			}
			else
			{
				float dx = p.x - q.x, dy = p.y - q.y, len = MathF.Sqrt(dx * dx + dy * dy);
				n = new Vector2(dx / len, dy / len);
				depth = r - len;
			}
			var w = Physics2D.Rotate(q, a);
			point = new Vector2(center.x + w.x, center.y + w.y);
			normal = Physics2D.Rotate(n, a);
			return depth > 0f || (r == 0f && depth == 0f);
		}

		internal override bool Sweep(Vector2 c, float r, Vector2 dir, float max, out float t, out Vector2 normal)
		{
			var center = Center;
			var h = Half;
			float a = Angle;
			var p = Physics2D.Rotate(new Vector2(c.x - center.x, c.y - center.y), -a);
			var d = Physics2D.Rotate(dir, -a);
			t = float.PositiveInfinity;
			var n = default(Vector2);
			// The faces, pushed out by r.
			for (int s = -1; s <= 1; s += 2)
			{
				if (d.x * s < 0f)
				{
					float ft = (s * (h.x + r) - p.x) / d.x;
					if (ft >= 0f && ft < t && Math.Abs(p.y + d.y * ft) <= h.y) { t = ft; n = new Vector2(s, 0f); }
				}
				if (d.y * s < 0f)
				{
					float ft = (s * (h.y + r) - p.y) / d.y;
					if (ft >= 0f && ft < t && Math.Abs(p.x + d.x * ft) <= h.x) { t = ft; n = new Vector2(0f, s); }
				}
			}
			normal = Physics2D.Rotate(n, a);
			return t <= max;
		}
	}
}
