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
	/// Binds _myTargetTexture before this camera draws and clears it as its clear flags (a plain
	/// enum, not bits) say, using backgroundColor.
	/// </summary>
	private void OnPreRender()
	{
		Graphics.SetRenderTarget(_myTargetTexture);
		bool clearColor = (_camera.clearFlags == CameraClearFlags.Skybox || _camera.clearFlags == CameraClearFlags.Color);
		bool clearDepth = (_camera.clearFlags != CameraClearFlags.Nothing);
		GL.Clear(clearDepth, clearColor, _camera.backgroundColor);
	}
}
