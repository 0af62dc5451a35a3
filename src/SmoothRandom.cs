using UnityEngine;

/// <summary>
/// A value from 0 to 1 per axis that wanders smoothly over time: each axis sums two sines of
/// Time.time at unrelated rates and phases, so the axes do not move together.
/// </summary>
public static class SmoothRandom
{
	public static Vector3 GetVector3(float speed)
	{
		float t = Time.time * speed;
		return new Vector3(
			Wave(t, 31f, 47f, 0.0f),
			Wave(t, 37f, 53f, 1.7f),
			Wave(t, 41f, 59f, 3.1f));
	}

	private static float Wave(float t, float rate1, float rate2, float phase)
	{
		return 0.5f + 0.25f * Mathf.Sin(t * rate1 + phase) + 0.25f * Mathf.Sin(t * rate2 + phase * 2.3f);
	}
}
