/*
 * Tutorial region carrying a localization key. Tutorial shows its LocalizedText when the player
 * enters it.
 */
using HMLocalization;
using UnityEngine;

public class TextTutorialRegion : TutorialRegion
{
	[SerializeField]
	[TextArea(2, 2)]
	private string _text;

	[SerializeField]
	private string _key;

	private string _localizedString;

	public string LocalizedText
	{
		get
		{
			if (_key == null || _key.Length == 0)
			{
				return string.Empty;
			}
			// A null or empty key returns an empty string without a lookup. Otherwise the two
			// color placeholders are replaced with fixed hex codes.
			return LocalizationManager.LocalizedString(_key).Replace("#COLOR1", "#D49911").Replace("#COLOR2", "#FF3390");
		}
	}
}
