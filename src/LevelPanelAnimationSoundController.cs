/*
 * Each parameterless method forwards one call to the persistent MenuSoundManager fetched in Start,
 * covering transition, woosh, reveal, unlock and objective sounds. None of them may run before
 * Start has set the field.
 */
using UnityEngine;

public class LevelPanelAnimationSoundController : MonoBehaviour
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

	public void UnlockLockSound()
	{
		_menuSoundManager.PlayUnlockLock();
	}

	/// <summary>
	/// There are three fixed objective methods instead of one call to PlayObjectiveSound(int), so
	/// each needs no argument.
	/// </summary>
	public void Objective0Sound()
	{
		_menuSoundManager.PlayObjective0Sound();
	}

	public void Objective1Sound()
	{
		_menuSoundManager.PlayObjective1Sound();
	}

	public void Objective2Sound()
	{
		_menuSoundManager.PlayObjective2Sound();
	}
}
