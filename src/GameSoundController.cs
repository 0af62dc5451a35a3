/*
 * Turns gameplay state changes into sound actions. Awake resolves the game sound and music
 * singletons and subscribes to the gameplay manager's state event. Playing resumes and Paused
 * pauses all game sounds; Finished and OutTransition both stop the flying loop and fade the music
 * to nothing.
 */
using UnityEngine;

public class GameSoundController : MonoBehaviour
{
	[SerializeField] private GameplayManager _gameplayManager;

	private GameSoundManager _gameSoundManager;
	private MusicManager _musicManager;

	private void Awake()
	{
		_gameSoundManager = Singleton<GameSoundManager>.Instance;
		_musicManager = PersistentSingleton<MusicManager>.Instance;

		Check.Null(_gameSoundManager);
		Check.Null(_musicManager);
		Check.Null(_gameplayManager);

		_gameplayManager.GameStateDidChangeEvent += HandleGameStateDidChangeEvent;
	}

	private void HandleGameStateDidChangeEvent(GameplayManager.GameStateEnum gameState)
	{
		if (gameState == GameplayManager.GameStateEnum.Playing)
			_gameSoundManager.ResumeAllSounds();
		else if (gameState == GameplayManager.GameStateEnum.Paused)
			_gameSoundManager.PauseAllSounds();

		// This chain is separate from the pause/resume check above, and only Finished adds the
		// finish cue before the shared stop-and-fade steps.
		if (gameState == GameplayManager.GameStateEnum.Finished)
		{
			_gameSoundManager.PlayFinishSound();

			_gameSoundManager.StopFlyingSound();

			_musicManager.FadeToNothing();
		}
		else if (gameState == GameplayManager.GameStateEnum.OutTransition)
		{
			_gameSoundManager.StopFlyingSound();

			_musicManager.FadeToNothing();
		}
	}
}
