/*
 * Raises the finish event when a collider on any of the player layers enters the trigger. The bit
 * test shifts 1 by the layer; layer 8, for example, tests the mask bit with value 256.
 */
using UnityEngine;
using System;

public class LevelFinish : MonoBehaviour
{
	public event Action PlayerDidEnterFinishEvent;

	//
	// Reference for setting it in the editor:
	//
	public LayerMask _playerLayerMask;

	private void OnTriggerEnter2D(Collider2D other)
	{
		if ((_playerLayerMask.value & 1 << other.gameObject.layer) != 0)
		{
			if (PlayerDidEnterFinishEvent != null)
			{
				PlayerDidEnterFinishEvent();
			}
		}
	}
}
