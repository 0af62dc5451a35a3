/*
 * Holds the ten clips that MenuSoundManager plays, as a ScriptableObject asset with private
 * serialized fields and getter-only properties. MenuSoundManager loads the asset from Resources at
 * Sounds/MenuSoundData and reads a property on each play. The manager null-checks only the asset
 * reference, not the individual clips.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuSoundData : ScriptableObject
{
	[SerializeField] private AudioClip _buttonClickAudioClip;
	[SerializeField] private AudioClip _menuMoveTransitionAudioClip;
	[SerializeField] private AudioClip _woosh0AudioClip;
	[SerializeField] private AudioClip _woosh1AudioClip;
	[SerializeField] private AudioClip _objective0AudioClip;
	[SerializeField] private AudioClip _objective1AudioClip;
	[SerializeField] private AudioClip _objective2AudioClip;
	[SerializeField] private AudioClip _levelProgressAudioClip;
	[SerializeField] private AudioClip _revealObjectivesAudioClip;
	[SerializeField] private AudioClip _unlockLockAudioClip;

	/// <summary>
	/// The properties are read-only, so callers cannot replace clips at runtime through this type.
	/// </summary>
	public AudioClip ButtonClickAudioClip { get { return _buttonClickAudioClip; } }
	public AudioClip MenuMoveTransitionAudioClip { get { return _menuMoveTransitionAudioClip; } }
	public AudioClip Woosh0AudioClip { get { return _woosh0AudioClip; } }
	public AudioClip Woosh1AudioClip { get { return _woosh1AudioClip; } }
	public AudioClip Objective0AudioClip { get { return _objective0AudioClip; } }
	public AudioClip Objective1AudioClip { get { return _objective1AudioClip; } }
	public AudioClip Objective2AudioClip { get { return _objective2AudioClip; } }
	public AudioClip LevelProgressAudioClip { get { return _levelProgressAudioClip; } }
	public AudioClip RevealObjectivesAudioClip { get { return _revealObjectivesAudioClip; } }
	public AudioClip UnlockLockAudioClip { get { return _unlockLockAudioClip; } }
}
