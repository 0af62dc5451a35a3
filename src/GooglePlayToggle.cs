/*
 * Shows Google Play Games sign-in state on a toggle; checking it while signed out forces
 * authentication, and unchecking it forces sign-out.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class GooglePlayToggle : MonoBehaviour
{

	[SerializeField]
	Toggle _toggle;

	void Start()
	{
		Check.Null(_toggle);

		_toggle.onValueChanged.AddListener(ToggleValueHasChanged);

		_toggle.isOn = PlayGameServices.isSignedIn();
	}

	void OnDestroy()
	{
		_toggle.onValueChanged.RemoveListener(ToggleValueHasChanged);
	}

	private void ToggleValueHasChanged(bool value)
	{
		if(value && !PlayGameServices.isSignedIn())
		{
			PersistentSingleton<GooglePlayManager>.Instance.ForceAuthentication();
		}
        else if(!value)
		{
			PersistentSingleton<GooglePlayManager>.Instance.ForceSignout();
		}
	}

	public void UncheckGooglePlay()
	{
		// If the toggle was on, this change fires the listener and so calls ForceSignout.
		_toggle.isOn = false;
	}
}
