/*
 * Binds a slider to LocalSettings.SoundVolume and plays throttled click sounds while the value
 * keeps changing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundVolumeSliderController : MonoBehaviour
{

	[SerializeField]
	Slider _slider;

	float _lastSoundTime;

	float _lastValueChangedTime;
	int _numberOfValueChanges;

	void Start()
	{
		Check.Null(_slider);
		_slider.onValueChanged.AddListener(SliderValueHasChanged);
		_slider.value = LocalSettings.SoundVolume;
	}

	void OnDestroy()
	{
		_slider.onValueChanged.RemoveListener(SliderValueHasChanged);
	}

	void Update()
	{
		// A click needs more than one change so far (the Start assignment can count as one), a
		// change within the last 0.4 s, and more than 0.3 s since the previous click. The counter
		// never resets, so after two changes only the timing checks matter.
		if(_numberOfValueChanges > 1 && Time.timeSinceLevelLoad - _lastValueChangedTime < 0.4f && Time.timeSinceLevelLoad - _lastSoundTime > 0.3f)
		{
			_lastSoundTime = Time.timeSinceLevelLoad;
			PersistentSingleton<MenuSoundManager>.Instance.PlayButtonClick();
		}
	}

	private void SliderValueHasChanged(float value)
	{
		LocalSettings.SoundVolume = value;
		_lastValueChangedTime = Time.timeSinceLevelLoad;
		_numberOfValueChanges++;
	}
}
