/*
 * Holds a serialized GameplayManager reference and a flag. Its Start, OnDestroy and game-state
 * handler bodies are empty, so it does no work.
 */
using UnityEngine;

public class GameScreenRecording : MonoBehaviour
{
	[SerializeField]
	private GameplayManager _gameplayManager;

	private bool _handlingGameplayManagerStateChanges;

	private void Start()
	{
	}

	private void OnDestroy()
	{
	}

	private void HandleGameStateDidChangeEvent(GameplayManager.GameStateEnum gameState)
	{
	}
}
