// Stand-in for Unity's AnimationCurve and Keyframe: a curve through keys, cubic (Hermite) between them.
namespace UnityEngine
{
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	public class AnimationCurve
	{
		// Kept sorted by time.
		Keyframe[] _keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			_keys = (Keyframe[])(keys ?? new Keyframe[0]).Clone();
			System.Array.Sort(_keys, (a, b) => a.time.CompareTo(b.time));
		}

		// From (timeStart, valueStart) to (timeEnd, valueEnd) with flat ends.
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
			new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));

		// A straight line from (timeStart, valueStart) to (timeEnd, valueEnd).
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float slope = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
		}

		// The curve's value at time; before the first key or after the last, that key's value.
		public float Evaluate(float time)
		{
			int n = _keys.Length;
			if (n == 0) return 0f;
			if (time <= _keys[0].time) return _keys[0].value;
			if (time >= _keys[n - 1].time) return _keys[n - 1].value;
			int i = 1;
			while (_keys[i].time < time) i++;
			Keyframe k0 = _keys[i - 1], k1 = _keys[i];
			float dt = k1.time - k0.time;
			if (dt <= 0f) return k1.value;
			float s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * dt * k0.outTangent
				+ (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * dt * k1.inTangent;
		}
	}
}
