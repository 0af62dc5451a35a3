// Stand-in for Unity's Color, Color32 and ColorUtility: RGBA colours as floats (0..1) and bytes.
using System;

namespace UnityEngine
{
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color black => new Color(0f, 0f, 0f, 1f);
		public static Color red => new Color(1f, 0f, 0f, 1f);
		public static Color clear => new Color(0f, 0f, 0f, 0f);

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		// Every channel, alpha too, times b.
		public static Color operator *(Color a, float b) => new Color(a.r * b, a.g * b, a.b * b, a.a * b);

		// Hue, saturation and value, each 0..1, of an RGB colour.
		public static void RGBToHSV(Color rgb, out float H, out float S, out float V)
		{
			float max = Math.Max(rgb.r, Math.Max(rgb.g, rgb.b));
			float min = Math.Min(rgb.r, Math.Min(rgb.g, rgb.b));
			float delta = max - min;
			V = max;
			S = max > 0f ? delta / max : 0f;
			if (delta <= 0f) { H = 0f; return; }
			float h;
			if (max == rgb.r) h = (rgb.g - rgb.b) / delta;
			else if (max == rgb.g) h = 2f + (rgb.b - rgb.r) / delta;
			else h = 4f + (rgb.r - rgb.g) / delta;
			h /= 6f;
			if (h < 0f) h += 1f;
			H = h;
		}

		// An opaque colour from hue, saturation and value, each 0..1.
		public static Color HSVToRGB(float H, float S, float V)
		{
			if (S <= 0f) return new Color(V, V, V, 1f);
			float h = (H - (float)Math.Floor(H)) * 6f;
			int sector = (int)Math.Floor(h) % 6;
			float f = h - (float)Math.Floor(h);
			float p = V * (1f - S), q = V * (1f - S * f), t = V * (1f - S * (1f - f));
			switch (sector)
			{
				case 0: return new Color(V, t, p, 1f);
				case 1: return new Color(q, V, p, 1f);
				case 2: return new Color(p, V, t, 1f);
				case 3: return new Color(p, q, V, 1f);
				case 4: return new Color(t, p, V, 1f);
				default: return new Color(V, p, q, 1f);
			}
		}

		public static implicit operator Color32(Color c) =>
			new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));

		static byte ToByte(float f) => (byte)Math.Round(Mathf.Clamp01(f) * 255f);
	}

	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public static class ColorUtility
	{
		// "RRGGBB" in upper-case hex.
		public static string ToHtmlStringRGB(Color color)
		{
			Color32 c = color;
			return c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2");
		}
	}
}
