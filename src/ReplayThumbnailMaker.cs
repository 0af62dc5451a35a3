/*
 * Start runs as a coroutine that waits one frame and then ends.
 */
using System.Collections;
using UnityEngine;

public class ReplayThumbnailMaker : MonoBehaviour
{
	[SerializeField]
	private float _startDelay = 5f;

	[SerializeField]
	private float _retryInterval = 1f;

	private IEnumerator Start()
	{
		yield return null;
	}
}
