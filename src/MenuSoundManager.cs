/*
 * Plays menu and level-panel sound effects through one AudioSource that it adds to its own
 * GameObject in Awake, with effects and reverb zones bypassed. Clips come from the MenuSoundData
 * asset loaded from Resources. Each Play method passes a fixed volume scale to PlayOneShot on top
 * of the source volume, which follows the stored sound volume setting until OnDestroy
 * unsubscribes.
 */
using UnityEngine;

public class MenuSoundManager : PersistentSingleton<MenuSoundManager>
{
	private const string kMenuSoundDataFileName = "Sounds/MenuSoundData";

	private AudioSource _audioSource;

	private MenuSoundData _menuSoundData; 

	private void Awake()
	{
		_audioSource = gameObject.AddComponent<AudioSource>();
		_audioSource.bypassEffects = true;
		_audioSource.bypassListenerEffects = true;
		_audioSource.bypassReverbZones = true;
		_audioSource.loop = true;

		// The explicit cast throws if the asset at that path is of another type, and a missing
		// asset yields null, which the check below sees.
		_menuSoundData = (MenuSoundData)Resources.Load(kMenuSoundDataFileName);

		Check.Null(_menuSoundData);

		_audioSource.volume = LocalSettings.SoundVolume;

		LocalSettings.SoundVolumeHasChangedEvent += HandleSoundVolumeHasChangedEvent;
	}

	public override void OnDestroy()
	{
		LocalSettings.SoundVolumeHasChangedEvent -= HandleSoundVolumeHasChangedEvent;
		// Runs the PersistentSingleton teardown after the handler has been removed.
		base.OnDestroy();
	}

	private void HandleSoundVolumeHasChangedEvent(float volume)
	{
		_audioSource.volume = volume;
	}

	public void PlayButtonClick()
	{
		_audioSource.PlayOneShot(_menuSoundData.ButtonClickAudioClip);
	}

	public void PlayMenuMoveTransition()
	{
		_audioSource.PlayOneShot(_menuSoundData.MenuMoveTransitionAudioClip, 0.1f);
	}

	public void PlayWoosh0Sound()
	{
		_audioSource.PlayOneShot(_menuSoundData.Woosh0AudioClip, 0.9f);
	}

	public void PlayWoosh1Sound()
	{
		_audioSource.PlayOneShot(_menuSoundData.Woosh1AudioClip, 0.9f);
	}

	public void PlayObjective0Sound()
	{
		_audioSource.PlayOneShot(_menuSoundData.Objective0AudioClip, 1.2f);
	}

	public void PlayObjective1Sound()
	{
		_audioSource.PlayOneShot(_menuSoundData.Objective1AudioClip, 1.2f);
	}

	public void PlayObjective2Sound()
	{
		_audioSource.PlayOneShot(_menuSoundData.Objective2AudioClip, 1.2f);
	}

	/// <summary>
	/// Maps indices 0, 1 and 2 to the three objective sounds; any other value plays nothing.
	/// </summary>
	public void PlayObjectiveSound(int i)
	{
		switch (i)
		{
			case 0:
				PlayObjective0Sound();
				break;
			case 1:
				PlayObjective1Sound();
				break;
			case 2:
				PlayObjective2Sound();
				break;
		}
	}

	public void PlayLevelProgress()
	{
		_audioSource.PlayOneShot(_menuSoundData.LevelProgressAudioClip, 0.5f);
	}

	public void PlayRevealObjectives()
	{
		_audioSource.PlayOneShot(_menuSoundData.RevealObjectivesAudioClip, 0.7f);
	}

	public void PlayUnlockLock()
	{
		_audioSource.PlayOneShot(_menuSoundData.UnlockLockAudioClip, 1.1f);
	}
}
