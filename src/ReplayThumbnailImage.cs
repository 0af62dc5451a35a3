/*
 * Shows the recording manager's latest thumbnail as a square sprite in a UI Image, at Start and
 * again whenever the manager raises a new texture. HasTexture reports whether a sprite is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplayThumbnailImage : MonoBehaviour
{
	[SerializeField]
	private Image _image;

	public bool HasTexture
	{
		get
		{
			return _image.sprite != null;
		}
	}

	private void Start()
	{
		Check.Null(_image);
		Texture2D lastThumbnailTexture = PersistentSingleton<ReplayRecordingManager>.Instance.LastThumbnailTexture;
		if (lastThumbnailTexture != null)
		{
			int size = Mathf.Min(lastThumbnailTexture.width, lastThumbnailTexture.height);
			// Crop is a square with side min(width, height), centered horizontally and starting at
			// the bottom row. A 320×180 texture gives Rect(70, 0, 180, 180), and 180×320 gives
			// Rect(0, 0, 180, 180).
			_image.sprite = Sprite.Create(lastThumbnailTexture, new Rect(Mathf.FloorToInt((lastThumbnailTexture.width - size) * 0.5f), 0f, size, size), new Vector2(0.5f, 0.5f));
		}
		else
		{
			_image.sprite = null;
		}
		PersistentSingleton<ReplayRecordingManager>.Instance.NewRecordingTextureReadyEvent += HandleNewRecordingTextureReadyEvent;
	}

	private void OnDestroy()
	{
		// Unsubscribing is guarded by IsSingletonAvailable instead of going straight through
		// Instance.
		if (PersistentSingleton<ReplayRecordingManager>.IsSingletonAvailable)
		{
			PersistentSingleton<ReplayRecordingManager>.Instance.NewRecordingTextureReadyEvent -= HandleNewRecordingTextureReadyEvent;
		}
	}

	private void HandleNewRecordingTextureReadyEvent(Texture2D texture)
	{
		// Same cropping as Start. A null texture clears the sprite, which makes HasTexture false.
		if (texture != null)
		{
			int size = Mathf.Min(texture.width, texture.height);
			_image.sprite = Sprite.Create(texture, new Rect(Mathf.FloorToInt((texture.width - size) * 0.5f), 0f, size, size), new Vector2(0.5f, 0.5f));
		}
		else
		{
			_image.sprite = null;
		}
	}
}
