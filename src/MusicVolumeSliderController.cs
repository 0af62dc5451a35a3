/*
 * Binds a slider to LocalSettings.MusicVolume both ways: it loads the stored volume at Start and
 * writes every slider change straight back.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicVolumeSliderController : MonoBehaviour
{
	[SerializeField]
	Slider _slider;

	void Start()
	{
		Check.Null(_slider);
		_slider.onValueChanged.AddListener(SliderValueHasChanged);
		_slider.value = LocalSettings.MusicVolume;
	}

	void OnDestroy()
	{
		_slider.onValueChanged.RemoveListener(SliderValueHasChanged);
	}

	private void SliderValueHasChanged(float value)
	{
		LocalSettings.MusicVolume = value;
	}
}
