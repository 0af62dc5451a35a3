// Stand-in for Unity's Gradient: colour and alpha keys along 0..1, blended linearly (white until keys are set).
namespace UnityEngine
{
	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey(Color col, float time) { color = col; this.time = time; }
	}

	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;

		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	public class Gradient
	{
		GradientColorKey[] _colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		GradientAlphaKey[] _alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			_colorKeys = (GradientColorKey[])colorKeys.Clone();
			_alphaKeys = (GradientAlphaKey[])alphaKeys.Clone();
			System.Array.Sort(_colorKeys, (a, b) => a.time.CompareTo(b.time));
			System.Array.Sort(_alphaKeys, (a, b) => a.time.CompareTo(b.time));
		}

		public Color Evaluate(float time)
		{
			Color c = Color.white;
			int n = _colorKeys.Length;
			if (n > 0)
			{
				int i = 0;
				while (i < n && _colorKeys[i].time < time) i++;
				if (i == 0) c = _colorKeys[0].color;
				else if (i == n) c = _colorKeys[n - 1].color;
				else
				{
					GradientColorKey k0 = _colorKeys[i - 1], k1 = _colorKeys[i];
					c = Color.Lerp(k0.color, k1.color, (time - k0.time) / (k1.time - k0.time));
				}
			}
			float alpha = 1f;
			int m = _alphaKeys.Length;
			if (m > 0)
			{
				int i = 0;
				while (i < m && _alphaKeys[i].time < time) i++;
				if (i == 0) alpha = _alphaKeys[0].alpha;
				else if (i == m) alpha = _alphaKeys[m - 1].alpha;
				else
				{
					GradientAlphaKey k0 = _alphaKeys[i - 1], k1 = _alphaKeys[i];
					alpha = Mathf.Lerp(k0.alpha, k1.alpha, (time - k0.time) / (k1.time - k0.time));
				}
			}
			c.a = alpha;
			return c;
		}
	}
}
