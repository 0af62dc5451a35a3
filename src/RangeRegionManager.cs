/*
 * Collects the TutorialRegion components on direct children once in Awake, then reports which
 * region a position falls in, judged by x alone.
 */
using System.Collections.Generic;
using UnityEngine;

public class RangeRegionManager : MonoBehaviour
{
	private List<TutorialRegion> _regions;

	private void Awake()
	{
		_regions = new List<TutorialRegion>();
		foreach (Transform child in transform)
		{
			TutorialRegion region = child.GetComponent<TutorialRegion>();
			if (region != null)
			{
				_regions.Add(region);
			}
		}
	}

	public TutorialRegion RangeRegionForPosition(Vector3 pos)
	{
		for (int i = 0; i < _regions.Count; i++)
		{
			TutorialRegion tutorialRegion = _regions[i];
			Vector3 position = tutorialRegion.transform.position;
			// Bounds are strict, y and z are ignored, and the first match in child order wins. For
			// a region at x=10 with width 1, x=10.5 matches but 10 and 11 do not.
			if (pos.x > position.x && pos.x < position.x + tutorialRegion._width)
			{
				return tutorialRegion;
			}
		}
		return null;
	}
}
