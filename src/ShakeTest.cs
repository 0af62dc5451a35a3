/*
 * Calls _shaker.Shake with _shakeDuration, 0.2 by default, on each left mouse button press.
 */
using UnityEngine;

public class ShakeTest : MonoBehaviour
{
	public Shaker _shaker;

    public float _shakeDuration = 0.2f;

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
            _shaker.Shake(_shakeDuration);
		}
	}
}
