using UnityEngine;

/// <summary>
/// Picks a random item, never the same one twice in a row when there are two or more. It gives
/// default (null for clips) when there are no items, or when the last pick was less than
/// minInterval seconds ago; that interval is in unscaled time, since it keeps sounds from
/// doubling up as heard.
/// </summary>
public class RandomObjectPicker<T>
{
	private T[] _objects;
	private float _minInterval;

	private int _lastIndex = -1;
	private float _lastPickTime = float.NegativeInfinity;

	public RandomObjectPicker(T[] objects, float minInterval)
	{
		_objects = objects;
		_minInterval = minInterval;
	}

	public T PickRandomObject()
	{
		if (_objects == null || _objects.Length == 0)
			return default(T);

		float time = Time.unscaledTime;
		if (time - _lastPickTime < _minInterval)
			return default(T);

		int index;
		if (_lastIndex < 0 || _objects.Length == 1)
		{
			index = Random.Range(0, _objects.Length);
		}
		else
		{
			// Picks among the others: indices from the last one up shift by one.
			index = Random.Range(0, _objects.Length - 1);
			if (index >= _lastIndex)
				index++;
		}

		_lastIndex = index;
		_lastPickTime = time;

		return _objects[index];
	}
}
