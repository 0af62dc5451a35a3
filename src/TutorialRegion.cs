/*
 * Marks a horizontal span from its x position to x + _width. RangeRegionManager finds it by x, and
 * Tutorial tweens time to _timeScale on entry.
 */
using System;
using UnityEngine;

public class TutorialRegion : MonoBehaviour
{
	public string _ID;

	public float _width = 1f;

	public float _timeScale = 1f;

	private void Awake()
	{
		Check.String(_ID);
	}

	/// <summary>
	/// Draws three lines of length _width, at the region's height and 0.1 above and below it, to
	/// show the span in the editor.
	/// </summary>
	private void OnDrawGizmos()
	{
		Vector3 position = transform.position;
		Gizmos.DrawLine(position, position + new Vector3(_width, 0f, 0f));
		position.y -= 0.1f;
		Gizmos.DrawLine(position, position + new Vector3(_width, 0f, 0f));
		position.y += 0.2f;
		Gizmos.DrawLine(position, position + new Vector3(_width, 0f, 0f));
	}
}
