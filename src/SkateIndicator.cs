/*
 * Shows a countdown bar while the skating boost runs. The start event records the time and
 * duration and enables Update, which drains the slider from 1 to 0 and fades the group in. After
 * the finish event it fades out, then deactivates the visuals and disables itself once nearly
 * invisible.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkateIndicator : MonoBehaviour
{
	[SerializeField]
	SpeedUpPickupPlayerBoost _speedUpPickupPlayerBoost;

	[SerializeField]
	CanvasGroup _canvasGroup;
	[SerializeField]
	Slider _slider;
	[SerializeField]
	GameObject _mainObjects;

	bool _shown = false;

	float _duration;
    float _startTime;

	void Awake()
	{
		Check.Null(_speedUpPickupPlayerBoost);
		Check.Null(_slider);
		Check.Null(_canvasGroup);
		Check.Null(_mainObjects);

		enabled = false;
        _mainObjects.SetActive(false);
		_canvasGroup.alpha = 0.0f;

		_speedUpPickupPlayerBoost.SkatingDidStartEvent += HandleSkatingDidStartEvent;
        _speedUpPickupPlayerBoost.SkatingDidFinishEvent += HandleSkatingDidFinishEvent;
	}

	void Update()
	{
		// Example: a 5 s duration, 2 s in, gives 1 − 0.4 = 0.6; past the duration it stays at 0.
		_slider.value = 1.0f - Mathf.Clamp01((Time.timeSinceLevelLoad - _startTime) / _duration);
        _canvasGroup.alpha = Mathf.Lerp(_canvasGroup.alpha, _shown ? 1.0f : 0.0f, Time.deltaTime * 8.0f);

		// Hides only after the finish event, so if skating outlasts the duration the empty bar
		// stays visible.
		if(_canvasGroup.alpha < 0.01f && !_shown)
		{
			enabled = false;
			_mainObjects.SetActive(false);
		}
	}

	private void HandleSkatingDidStartEvent()
	{
		_startTime = Time.timeSinceLevelLoad;
		_duration = _speedUpPickupPlayerBoost.SkatingDuration;

		enabled = true;

		_shown = true;

		_mainObjects.SetActive(true);
	}

	private void HandleSkatingDidFinishEvent()
	{
		_shown = false;
	}

}
