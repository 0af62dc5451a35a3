// Stand-in for Unity's Quaternion: unit quaternion rotations (Euler order Z, then X, then Y).
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		// Rotation by z degrees about Z, then x about X, then y about Y.
		public static Quaternion Euler(float x, float y, float z)
		{
			double hx = x * Math.PI / 360.0, hy = y * Math.PI / 360.0, hz = z * Math.PI / 360.0;
			double sx = Math.Sin(hx), cx = Math.Cos(hx);
			double sy = Math.Sin(hy), cy = Math.Cos(hy);
			double sz = Math.Sin(hz), cz = Math.Cos(hz);
			// qy * qx * qz
			return new Quaternion(
				(float)(cy * sx * cz + sy * cx * sz),
				(float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz),
				(float)(cy * cx * cz + sy * sx * sz));
		}

		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		// The angles that Euler turns back into this rotation, each in [0, 360).
		public Vector3 eulerAngles
		{
			get
			{
				double m02 = 2.0 * (x * z + w * y), m22 = 1.0 - 2.0 * (x * x + y * y);
				double m10 = 2.0 * (x * y + w * z), m11 = 1.0 - 2.0 * (x * x + z * z);
				double m12 = 2.0 * (y * z - w * x);
				double m00 = 1.0 - 2.0 * (y * y + z * z), m20 = 2.0 * (x * z - w * y);
				double ax = Math.Asin(Math.Clamp(-m12, -1.0, 1.0)), ay, az;
				if (Math.Abs(m12) < 0.9999999)
				{
					ay = Math.Atan2(m02, m22);
					az = Math.Atan2(m10, m11);
				}
				else
				{
					ay = Math.Atan2(-m20, m00);
					az = 0.0;
				}
				return new Vector3(Wrap(ax), Wrap(ay), Wrap(az));
			}
		}

		static float Wrap(double radians)
		{
			float a = (float)(radians * 180.0 / Math.PI % 360.0);
			if (a < 0f) a += 360f;
			if (a >= 360f) a -= 360f;
			return a;
		}

		public static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			if (n < 1e-20f) return identity;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

		// The rotation whose forward (Z) is along forward and whose up (Y) leans to upwards.
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			if (f.sqrMagnitude < 0.5f) return identity;
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1e-10f)
			{
				// up and forward are parallel: take the shortest turn from Z to forward.
				Vector3 axis = Vector3.Cross(Vector3.forward, f);
				float s = axis.magnitude;
				if (s < 1e-6f) return f.z > 0f ? identity : new Quaternion(0f, 1f, 0f, 0f);
				double half = Math.Atan2(s, f.z) * 0.5;
				float k = (float)Math.Sin(half) / s;
				return new Quaternion(axis.x * k, axis.y * k, axis.z * k, (float)Math.Cos(half));
			}
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			// The matrix with columns r, u, f, turned into a quaternion.
			double m00 = r.x, m10 = r.y, m20 = r.z, m01 = u.x, m11 = u.y, m21 = u.z, m02 = f.x, m12 = f.y, m22 = f.z;
			double trace = m00 + m11 + m22, qx, qy, qz, qw;
			if (trace > 0.0)
			{
				double t = Math.Sqrt(trace + 1.0) * 2.0;
				qw = t / 4.0; qx = (m21 - m12) / t; qy = (m02 - m20) / t; qz = (m10 - m01) / t;
			}
			else if (m00 > m11 && m00 > m22)
			{
				double t = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
				qw = (m21 - m12) / t; qx = t / 4.0; qy = (m01 + m10) / t; qz = (m02 + m20) / t;
			}
			else if (m11 > m22)
			{
				double t = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
				qw = (m02 - m20) / t; qx = (m01 + m10) / t; qy = t / 4.0; qz = (m12 + m21) / t;
			}
			else
			{
				double t = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
				qw = (m10 - m01) / t; qx = (m02 + m20) / t; qy = (m12 + m21) / t; qz = t / 4.0;
			}
			return new Quaternion((float)qx, (float)qy, (float)qz, (float)qw);
		}

		// a * b: rotate by b first, then by a.
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			// v + 2w(u x v) + 2u x (u x v), u the vector part
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}
}
