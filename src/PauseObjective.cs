/*
 * Shows one pause-menu objective row through three write-only properties. Completed toggles the
 * checkmark and Locked toggles the lock icon. ObjectiveText sets the label, or hides it when given
 * an empty string.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseObjective : MonoBehaviour 
{
	public Image	_checkmarkImage;
	public Text 	_detailText;
	public Image 	_lockImage;
	
	void Awake()
	{
		Check.Null(_checkmarkImage);
		Check.Null(_detailText);
		Check.Null(_lockImage);
	}
	
	public bool Completed
	{
		set
		{
			_checkmarkImage.enabled = value;
		}
	}
	
	public string ObjectiveText
	{
		set
		{
			if(value == string.Empty)
			{
                _detailText.enabled = false;
			}
			else
			{
                _detailText.enabled = true;
				_detailText.text = value;
			}
		}
	}
	
	public bool Locked
	{
		set
		{
			_lockImage.enabled = value;
		}
	}
}
