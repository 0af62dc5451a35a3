/*
 * Keeps a serialized LevelCompleteController reference. Its Awake body is empty, so it does no
 * work.
 */
using UnityEngine;

public class GameScreenRecordingStopper : MonoBehaviour
{
	[SerializeField]
	private LevelCompleteController _levelCompleteController;

	private void Awake()
	{
	}
}
