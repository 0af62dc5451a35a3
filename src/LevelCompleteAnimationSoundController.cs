/*
 * Each public method forwards one call to the persistent MenuSoundManager fetched in Start, so
 * none of them may run before Start has set the field.
 */
using UnityEngine;

public class LevelCompleteAnimationSoundController : MonoBehaviour
{
	private MenuSoundManager _menuSoundManager;

	public void Start()
	{
		_menuSoundManager = PersistentSingleton<MenuSoundManager>.Instance;

		Check.Null(_menuSoundManager);
	}

	public void MoveTransitionSound()
	{
		_menuSoundManager.PlayMenuMoveTransition();
	}

	public void Woosh0Sound()
	{
		_menuSoundManager.PlayWoosh0Sound();
	}

	public void Woosh1Sound()
	{
		_menuSoundManager.PlayWoosh1Sound();
	}

	public void RevealObjectivesSound()
	{
		_menuSoundManager.PlayRevealObjectives();
	}
}
