/*
 * Shows and hides an alert through the Animator's "Show" bool and ignores requests while an
 * animation is in progress. The two ...Finished methods, called when each animation ends, clear
 * that busy flag. The hide variant also deactivates the object, so ShowAlert reactivates it first.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleAlertController : MonoBehaviour
{
	[SerializeField]
	Animator _animator;
	[SerializeField]
	Button _button;
	
	bool _inTransition;
    
	void Start()
	{
		Check.Null(_animator);
		Check.Null(_button);

		_button.onClick.AddListener(() =>
		{
			HideAlert();
		});
	}

	public void ShowAlert()
	{
		if(_inTransition)
		{
			return;
		}

		_inTransition = true;

		gameObject.SetActive(true);
		_animator.SetBool("Show", true);
	}

	public void HideAlert()
	{
		if(_inTransition)
		{
			return;
		}

		_inTransition = true;
		_animator.SetBool("Show", false);
	}

	public void ShowAlerAnimationFinished()
	{
		_inTransition = false;
	}

	public void HideAlertAnimationFinished()
	{
		_inTransition = false;
		gameObject.SetActive(false);
	}

}
