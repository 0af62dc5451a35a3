/*
 * Renders the main camera at reduced resolution into temporary textures and composites them with
 * the effect material, adding a blur chain when enabled. It then draws two hidden child cameras
 * over the result and has a LastCamera put it on screen. OnPreRender allocates the textures and
 * redirects the main camera. OnPostRender composites, renders the helper cameras and the
 * LastCamera in that order, and releases the textures, so the two callbacks pair up each frame.
 * The graphics quality read in Awake decides the resolution and whether blurring runs.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class MainEffect : MonoBehaviour
{
	[SerializeField]
	private LastCamera _lastCamera;

	[SerializeField]
	[Header("Unblurred Camera")]
	private LayerMask _unblurredLayerMask;

	[Header("Overlay Camera")]
	[SerializeField]
	private LayerMask _overlayLayerMask;

	[Header("Effect")]
	[SerializeField]
	private Material _mainEffectMaterial;

	[SerializeField]
	private Material[] _screenSpaceEffectSharpMaterials;

	private Camera _unblurredCamera;

	private Camera _overlayCamera;

	private RenderTexture _mainRenderTexture;

	private RenderTexture _copyRenderTexture;

	private Camera _camera;

	private int _focusOffsetID;

	private int _focusDepthID;

	private int _focusFalloffID;

	private int _texelSizeID;

	/// <summary>
	/// When true, OnPostRender sends a focus depth of 0 instead of _focusDepth.
	/// </summary>
	private bool _blurAll;

	[SerializeField]
	private float _focusOffset = 10f;

	[SerializeField]
	private float _focusDepth = 1f;

	[SerializeField]
	private float _focusFalloff = 0.3f;

	[SerializeField]
	private float _blurDistance = 1f;

	private bool _DOFEffect = true;

	/// <summary>
	/// Divisor applied to the screen size for the main textures. A value of 2 turns 1920×1080 into
	/// 960×540.
	/// </summary>
	private int _resolutionReduction = 1;

	public bool BlurAll
	{
		get
		{
			return _blurAll;
		}
		set
		{
			_blurAll = value;
		}
	}

	private void Awake()
	{
		Check.Null(_lastCamera);
		Check.Null(_mainEffectMaterial);
		Check.LayerMask(_unblurredLayerMask);
		Check.LayerMask(_overlayLayerMask);
		// Quality 2 gives full size with blur, quality 1 gives half size with blur, and any other
		// value gives half size without blur.
		if (LocalSettings.GraphicsQuality == 2)
		{
			_resolutionReduction = 1;
			_DOFEffect = true;
		}
		else if (LocalSettings.GraphicsQuality == 1)
		{
			_resolutionReduction = 2;
			_DOFEffect = true;
		}
		else
		{
			_resolutionReduction = 2;
			_DOFEffect = false;
		}
		_focusOffsetID = Shader.PropertyToID("_FocusOffset");
		_focusDepthID = Shader.PropertyToID("_FocusDepth");
		_focusFalloffID = Shader.PropertyToID("_FocusFalloff");
		_texelSizeID = Shader.PropertyToID("_TexelSize");
		_camera = GetComponent<Camera>();
		GameObject unblurredCameraObject = new GameObject("Unblurred Camera", typeof(Camera));
		unblurredCameraObject.transform.position = transform.position;
		unblurredCameraObject.transform.rotation = transform.rotation;
		unblurredCameraObject.transform.parent = transform;
		_unblurredCamera = unblurredCameraObject.GetComponent<Camera>();
		// Disabled cameras are not drawn automatically. OnPostRender calls Render on them by hand.
		_unblurredCamera.enabled = false;
		_unblurredCamera.renderingPath = RenderingPath.Forward;
		// Clears nothing, so these layers draw over the composited image and are depth-tested
		// against whatever depth the shared buffer holds.
		_unblurredCamera.clearFlags = CameraClearFlags.Nothing;
		_unblurredCamera.cullingMask = _unblurredLayerMask;
		_unblurredCamera.useOcclusionCulling = false;
		_unblurredCamera.fieldOfView = _camera.fieldOfView;
		_unblurredCamera.nearClipPlane = _camera.nearClipPlane;
		_unblurredCamera.farClipPlane = _camera.farClipPlane;
		GameObject overlayCameraObject = new GameObject("Overlay Camera", typeof(Camera));
		overlayCameraObject.transform.position = transform.position;
		overlayCameraObject.transform.rotation = transform.rotation;
		overlayCameraObject.transform.parent = transform;
		_overlayCamera = overlayCameraObject.GetComponent<Camera>();
		_overlayCamera.enabled = false;
		_overlayCamera.renderingPath = RenderingPath.Forward;
		// Clears only depth, so overlay layers draw on top of everything drawn before them.
		_overlayCamera.clearFlags = CameraClearFlags.Depth;
		_overlayCamera.cullingMask = _overlayLayerMask;
		_overlayCamera.useOcclusionCulling = false;
		_overlayCamera.fieldOfView = _camera.fieldOfView;
		_overlayCamera.nearClipPlane = _camera.nearClipPlane;
		_overlayCamera.farClipPlane = _camera.farClipPlane;
	}

	private void LateUpdate()
	{
		// The helpers copied FOV only once in Awake, so it is resynced every frame. Near and far
		// planes are not resynced.
		_unblurredCamera.fieldOfView = _camera.fieldOfView;
		_overlayCamera.fieldOfView = _camera.fieldOfView;
	}

	private void OnPreRender()
	{
		// Main texture is color only. The copy texture carries the 16-bit depth buffer shared by
		// the main camera and both helpers.
		_mainRenderTexture = RenderTexture.GetTemporary(Screen.width / _resolutionReduction, Screen.height / _resolutionReduction);
		_copyRenderTexture = RenderTexture.GetTemporary(Screen.width / _resolutionReduction, Screen.height / _resolutionReduction, 16);
		_lastCamera._sourceRenderTexture = _copyRenderTexture;
		for (int i = 0; i < _screenSpaceEffectSharpMaterials.Length; i++)
		{
			_screenSpaceEffectSharpMaterials[i].SetTexture("_ScreenTex", _mainRenderTexture);
		}
		// The main camera writes color into _mainRenderTexture and depth into the depth buffer of
		// _copyRenderTexture.
		_camera.SetTargetBuffers(_mainRenderTexture.colorBuffer, _copyRenderTexture.depthBuffer);
	}

	private void OnPostRender()
	{
		Shader.SetGlobalFloat(_focusOffsetID, _focusOffset);
		Shader.SetGlobalFloat(_focusDepthID, _blurAll ? 0f : _focusDepth);
		Shader.SetGlobalFloat(_focusFalloffID, _focusFalloff);
		// Without blur, only the depth of the active target is cleared, then pass 5 writes the
		// main image into the copy texture.
		if (!_DOFEffect)
		{
			GL.Clear(true, false, Color.black);
			Graphics.Blit(_mainRenderTexture, _copyRenderTexture, _mainEffectMaterial, 5);
		}
		else
		{
            // Blur chain goes main → quarter (pass 2) → eighth (pass 3) → blur (pass 4). Each step
            // gets _blurDistance divided by its target's size, so 1920 wide with _blurDistance 1
            // gives 1/480 first. These sizes come from the full screen, not the reduced size.
            RenderTexture quarterRenderTexture = RenderTexture.GetTemporary(Screen.width / 4, Screen.height / 4);
            RenderTexture eighthRenderTexture = RenderTexture.GetTemporary(Screen.width / 8, Screen.height / 8);
            RenderTexture blurRenderTexture = RenderTexture.GetTemporary(Screen.width / 8, Screen.height / 8);
			// _BlurTex is bound before the chain fills it, and pass 1 reads it afterwards.
			_mainEffectMaterial.SetTexture("_BlurTex", blurRenderTexture);
			_mainEffectMaterial.SetVector(_texelSizeID, new Vector4(_blurDistance / quarterRenderTexture.width, _blurDistance / quarterRenderTexture.height, 0f, 0f));
			Graphics.Blit(_mainRenderTexture, quarterRenderTexture, _mainEffectMaterial, 2);
			_mainEffectMaterial.SetVector(_texelSizeID, new Vector4(_blurDistance / eighthRenderTexture.width, _blurDistance / eighthRenderTexture.height, 0f, 0f));
			Graphics.Blit(quarterRenderTexture, eighthRenderTexture, _mainEffectMaterial, 3);
			_mainEffectMaterial.SetVector(_texelSizeID, new Vector4(_blurDistance / blurRenderTexture.width, _blurDistance / blurRenderTexture.height, 0f, 0f));
			Graphics.Blit(eighthRenderTexture, blurRenderTexture, _mainEffectMaterial, 4);
			// Pass 1 gets one quarter-texture texel, then combines the main image with _BlurTex
			// into the copy texture.
			_mainEffectMaterial.SetVector(_texelSizeID, new Vector4(1f / quarterRenderTexture.width, 1f / quarterRenderTexture.height, 0f, 0f));
			Graphics.Blit(_mainRenderTexture, _copyRenderTexture, _mainEffectMaterial, 1);
			RenderTexture.ReleaseTemporary(quarterRenderTexture);
			RenderTexture.ReleaseTemporary(eighthRenderTexture);
			RenderTexture.ReleaseTemporary(blurRenderTexture);
		}
		// Both helpers draw into the composited copy texture using its depth: the unblurred camera
		// first, then the overlay, then LastCamera shows the result.
		_unblurredCamera.SetTargetBuffers(_copyRenderTexture.colorBuffer, _copyRenderTexture.depthBuffer);
		_overlayCamera.SetTargetBuffers(_copyRenderTexture.colorBuffer, _copyRenderTexture.depthBuffer);
		_unblurredCamera.Render();
		_overlayCamera.Render();
		_lastCamera._camera.Render();
		// Released only after LastCamera has rendered, because it reads _copyRenderTexture.
		RenderTexture.ReleaseTemporary(_mainRenderTexture);
		RenderTexture.ReleaseTemporary(_copyRenderTexture);
	}
}
