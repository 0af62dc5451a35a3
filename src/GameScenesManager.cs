using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes after a wait. The callers run these as coroutines on their own objects; the wait
/// is in unscaled time, so it also ends while the game is paused.
/// </summary>
public static class GameScenesManager
{
	/// <summary>
	/// True from the start of a transition until its scene load has been requested.
	/// </summary>
	public static bool IsInTransition { get; private set; }

	public static IEnumerator TransitionToScene(string sceneName, float duration)
	{
		return LoadSceneAfterDelay(sceneName, duration);
	}

	public static IEnumerator LoadSceneAfterDelay(string sceneName, float delay)
	{
		IsInTransition = true;

		yield return new WaitForSecondsRealtime(delay);

		// The load itself happens at the end of this frame.
		SceneManager.LoadScene(sceneName);
		IsInTransition = false;
	}
}
