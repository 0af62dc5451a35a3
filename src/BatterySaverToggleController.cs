/*
 * Binds a UI toggle to LocalSettings.GraphicsQuality, treating any stored quality below 2 as
 * battery saver on, and keeps a localized label showing the current on or off state.
 */
using UnityEngine;
using HMLocalization;
using UnityEngine.UI;
using Prime31;

public class BatterySaverToggleController : MonoBehaviour
{
	[SerializeField]
	Toggle _toggle;
	[SerializeField]
	Text _text;

	void Start()
	{
		Check.Null(_toggle);
		Check.Null(_text);

		_toggle.onValueChanged.AddListener(ToggleValueHasChanged);
		_toggle.isOn = LocalSettings.GraphicsQuality < 2;
		RefreshText();
	}

	void OnDestroy()
	{
		_toggle.onValueChanged.RemoveListener(ToggleValueHasChanged);
	}

	private void ToggleValueHasChanged(bool value)
	{
		// Only two values are ever written here: 1 for saver on and 2 for off.
		LocalSettings.GraphicsQuality = value ? 1 : 2;
		RefreshText();
	}

	private void RefreshText()
	{
		_text.text = LocalizationManager.LocalizedString("SettingsBatterySaveModeTitle") + " - " + (_toggle.isOn ? LocalizationManager
			.LocalizedString("SettingsBatterySaveModeOn") : LocalizationManager.LocalizedString("SettingsBatterySaveModeOff"));
	}
}
