/*
 * Singleton that finds screens by ID to show or hide them. When the close button is pressed, it
 * calls the handler stored by the last successful present.
 */
using System;
using UnityEngine;

public class TutorialScreenManager : Singleton<TutorialScreenManager>
{
	public TutorialScreen[] _tutorialScreens;

	private Action _completionHandler;

	private void Awake()
	{
		Check.Array(_tutorialScreens, 1, true);
	}

	public void PresentTutorialScreenWithID(string tutorialScreenID, Action completionHandler)
	{
		foreach (TutorialScreen tutorialScreen in _tutorialScreens)
		{
			// Only the first screen with a matching ID is shown. With no match nothing changes,
			// and the previous handler stays stored.
			if (tutorialScreen._ID == tutorialScreenID)
			{
				tutorialScreen.Show = true;
				_completionHandler = completionHandler;
				break;
			}
		}
	}

	public void HideTutorialScreenWithID(string tutorialScreenID)
	{
		foreach (TutorialScreen tutorialScreen in _tutorialScreens)
		{
			if (tutorialScreen._ID == tutorialScreenID)
			{
				tutorialScreen.Show = false;
				break;
			}
		}
	}

	public void CloseButtonPressed()
	{
		// The handler is not cleared after being called, so each later press runs it again until
		// another present replaces it.
		if (_completionHandler != null)
		{
			_completionHandler();
		}
	}
}
