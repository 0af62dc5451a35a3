/*
 * Shows or hides a tutorial screen through two ShowHideAnimationController objects, which Awake
 * deactivates. Setting Show to true reactivates them before passing the value on.
 */
using UnityEngine;

public class TutorialScreen : MonoBehaviour
{
	public string _ID;

	public ShowHideAnimationController _tutorialAnimation;

	public ShowHideAnimationController _tutorialUIAnimation;

	private bool _show;

	public bool Show
	{
		get
		{
			return _show;
		}
		set
		{
			// Assigning the current value again does nothing. Hiding leaves both objects active,
			// and only their controllers' Show changes.
			if (_show != value)
			{
				if (value)
				{
					_tutorialAnimation.gameObject.SetActive(true);
					_tutorialUIAnimation.gameObject.SetActive(true);
				}
				_tutorialAnimation.Show = value;
				_tutorialUIAnimation.Show = value;
				_show = value;
			}
		}
	}

	private void Awake()
	{
		Check.Null(_tutorialAnimation);
		Check.Null(_tutorialUIAnimation);
		_tutorialAnimation.gameObject.SetActive(false);
		_tutorialUIAnimation.gameObject.SetActive(false);
	}
}
