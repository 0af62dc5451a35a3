using System.Collections.Generic;
using UnityEngine;

namespace HMLocalization
{
	/// <summary>
	/// Reads Resources/Localization.txt once, one "key=value" per line, split at the first '='.
	/// A key that is not there gives the key itself.
	/// </summary>
	public static class LocalizationManager
	{
		private const string kLocalizationFileName = "Localization";

		private static Dictionary<string, string> _strings;

		public static string LocalizedString(string key)
		{
			if (_strings == null)
			{
				_strings = LoadStrings();
			}

			string value;
			return _strings.TryGetValue(key, out value) ? value : key;
		}

		private static Dictionary<string, string> LoadStrings()
		{
			var strings = new Dictionary<string, string>();

			TextAsset textAsset = Resources.Load<TextAsset>(kLocalizationFileName);
			Check.Null(textAsset);

			foreach (string line in textAsset.text.Split('\n'))
			{
				int separatorIndex = line.IndexOf('=');
				if (separatorIndex > 0)
				{
					strings[line.Substring(0, separatorIndex)] = line.Substring(separatorIndex + 1).TrimEnd('\r');
				}
			}

			return strings;
		}
	}
}
