/*
 * Persistent singleton that tracks recording readiness and support and keeps the latest thumbnail
 * texture, raising NewRecordingTextureReadyEvent when one arrives. Awake marks recording
 * unsupported. Its private handlers update readiness, store thumbnails and reset the thumbnail
 * flag when a recording starts.
 */
using System;
using UnityEngine;

public class ReplayRecordingManager : PersistentSingleton<ReplayRecordingManager>
{
	private const int kThumbnailWidth = 320;

	private bool _readyForRecording;

	private bool _isRecordingSupported;

	private Texture2D _lastThumbnailTexture;

	private bool _thumbnailWasTaken;

	public bool IsReadyForRecording
	{
		get
		{
			return _readyForRecording;
		}
	}

	public bool IsRecordingSupported
	{
		get
		{
			return _isRecordingSupported;
		}
	}

	public Texture2D LastThumbnailTexture
	{
		get
		{
			// After a recording starts this returns null until a new thumbnail arrives, even
			// though the old texture reference is still held.
			return _thumbnailWasTaken ? _lastThumbnailTexture : null;
		}
	}

	public event Action<Texture2D> NewRecordingTextureReadyEvent;

	private void Awake()
	{
		_isRecordingSupported = false;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	private void HandleReadyForRecording(bool ready)
	{
		_readyForRecording = ready;
	}

	private void HandleThumbnailTextureReady(Texture2D texture, bool portrait)
	{
		_thumbnailWasTaken = true;
		_lastThumbnailTexture = texture;
		// The null check skips the call when no listener is subscribed.
		if (NewRecordingTextureReadyEvent != null)
		{
			NewRecordingTextureReadyEvent(texture);
		}
	}

	private void HandleRecordingStarted()
	{
		_thumbnailWasTaken = false;
	}
}
