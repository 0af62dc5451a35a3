/*
 * Every LateUpdate, including in edit mode because of ExecuteInEditMode, this publishes the fog
 * color and the fog start and end distances as global shader values.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CustomFog : MonoBehaviour
{
	public float _fogStart;

	public Color _fogColor = Color.white;

	public float _fogExposure = 1f;

	public float _fogEnd = 50f;

	private void LateUpdate()
	{
		// Outside play mode both distances are set to 999999 and the fog color is left untouched.
		// In play mode the color is scaled by exposure, including alpha.
		if (!UnityEngine.Application.isPlaying)
		{
			Shader.SetGlobalFloat("_FogStart", 999999f);
			Shader.SetGlobalFloat("_FogEnd", 999999f);
		}
		else
		{
			Shader.SetGlobalColor("_FogColor", _fogColor * _fogExposure);
			Shader.SetGlobalFloat("_FogStart", _fogStart);
			Shader.SetGlobalFloat("_FogEnd", _fogEnd);
		}
	}
}
