/*
 * Orbits a camera around the world origin and aims it at a target, with on-screen sliders for
 * angle, distance, height, aim offset, field of view and time scale. OnGUI writes the slider
 * values into fields, and Update turns them into the camera pose on the next frame.
 */
using UnityEngine;

public class IconCreator : MonoBehaviour
{
	[SerializeField]
	private Camera _camera;

	[SerializeField]
	private Transform _target;

	private float _zCameraOffset;

	/// <summary>
	/// Orbit radius, kept between 0.1 and 0.8 by the Distance slider.
	/// </summary>
	private float _radius = 0.3f;

	/// <summary>
	/// Orbit angle in radians. The starting value π places the camera at (0, y, -_radius).
	/// </summary>
	private float _fi = Mathf.PI;

	private Vector3 _targetOffset = Vector3.zero;

	private float _timeScale = 0.5f;

	private void Update()
	{
		// The circle lies in the XZ plane around the world origin, not around the target, and
		// _zCameraOffset sets the y coordinate. For example, _fi = π/2 and _radius = 0.3 give x =
		// 0.3 and z ≈ 0.
		_camera.transform.position = new Vector3(Mathf.Sin(_fi) * _radius, _zCameraOffset, Mathf.Cos(_fi) * _radius);
		_camera.transform.LookAt(_target.position + _targetOffset);
	}

	private void OnGUI()
	{
		GUI.Label(new Rect(25f, 5f, 100f, 20f), "Rotation");
		_fi = GUI.HorizontalSlider(new Rect(25f, 25f, 100f, 30f), _fi, 0f, Mathf.PI * 2f);
		GUI.Label(new Rect(135f, 5f, 100f, 20f), "Target Offset X");
		_targetOffset.x = GUI.HorizontalSlider(new Rect(135f, 25f, 100f, 30f), _targetOffset.x, -0.1f, 0.1f);
		GUI.Label(new Rect(25f, 45f, 100f, 20f), "Distance");
		_radius = GUI.HorizontalSlider(new Rect(25f, 65f, 100f, 30f), _radius, 0.1f, 0.8f);
		GUI.Label(new Rect(135f, 45f, 100f, 20f), "Target Offset Y");
		_targetOffset.y = GUI.HorizontalSlider(new Rect(135f, 65f, 100f, 30f), _targetOffset.y, -0.1f, 0.1f);
		GUI.Label(new Rect(25f, 85f, 100f, 20f), "Camera Offset Z");
		_zCameraOffset = GUI.HorizontalSlider(new Rect(25f, 105f, 100f, 30f), _zCameraOffset, -0.2f, 0.2f);
		GUI.Label(new Rect(135f, 85f, 100f, 20f), "Target Offset Z");
		_targetOffset.z = GUI.HorizontalSlider(new Rect(135f, 105f, 100f, 30f), _targetOffset.z, -0.1f, 0.1f);
		GUI.Label(new Rect(25f, 125f, 100f, 20f), "Camera FOV");
		_camera.fieldOfView = GUI.HorizontalSlider(new Rect(25f, 145f, 100f, 30f), _camera.fieldOfView, 50f, 120f);
		GUI.Label(new Rect(25f, 165f, 100f, 20f), "Time Scale");
		_timeScale = GUI.HorizontalSlider(new Rect(25f, 185f, 100f, 30f), _timeScale, 0f, 1f);
		// While the button is held, time runs at 0.05. _timeScale is zeroed, so releasing the
		// button freezes time until Play sets it back to 0.5.
		if (GUI.RepeatButton(new Rect(25f, 205f, 200f, 30f), "Time step forward"))
		{
			_timeScale = 0f;
			Time.timeScale = 0.05f;
		}
		else
		{
			Time.timeScale = _timeScale;
		}
		if (GUI.Button(new Rect(25f, 240f, 200f, 30f), "Play"))
		{
			_timeScale = 0.5f;
		}
	}
}
