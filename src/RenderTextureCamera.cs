using UnityEngine;

[RequireComponent(typeof(Camera))]
public class RenderTextureCamera : MonoBehaviour
{
	public RenderTexture _myTargetTexture;

	private Camera _camera;

	public Camera TheCamera
	{
		get
		{
			return _camera;
		}
	}

	private void Awake()
	{
		_camera = GetComponent<Camera>();
	}

	/// <summary>
	/// Binds _myTargetTexture before this camera draws and clears it by testing the clear-flag
	/// bits, using backgroundColor.
	/// </summary>
	private void OnPreRender()
	{
		Graphics.SetRenderTarget(_myTargetTexture);
		bool clear = ((_camera.clearFlags & CameraClearFlags.Color) != 0);
		bool clear2 = ((_camera.clearFlags & CameraClearFlags.Depth) != 0);
		GL.Clear(clear, clear2, _camera.backgroundColor);
	}
}
