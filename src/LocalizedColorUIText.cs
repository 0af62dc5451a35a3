/*
 * Sets the attached Text to a localized string in which the tokens #COLOR1, #COLOR2 and #COLOR3
 * are replaced by three fixed hex colour codes.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocalizedColorUIText : MonoBehaviour
{
	[SerializeField]
	private string _key;
	
	void Awake()
	{
		Check.String(_key);
		
		// Initialize label's string
		GetComponent<Text>().text = HMLocalization.LocalizationManager.LocalizedString(_key).Replace("#COLOR1", "#D49911").Replace("#COLOR2", "#FF3390").Replace("#COLOR3", "#5f8db8");
	}
}
