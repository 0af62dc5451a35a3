/*
 * After its camera renders, this draws _sourceRenderTexture to the screen through pass 0 of
 * _material. MainEffect sets that source and calls Render on _camera.
 */
using System;
using UnityEngine;

public class LastCamera : MonoBehaviour
{
	[SerializeField]
	private Material _material;

	public Camera _camera;

	[NonSerialized]
	public RenderTexture _sourceRenderTexture;

	private void Awake()
	{
		Check.Null(_material);
		Check.Null(_camera);
	}

	private void OnPostRender()
	{
		Graphics.Blit(_sourceRenderTexture, null, _material, 0);
	}
}
