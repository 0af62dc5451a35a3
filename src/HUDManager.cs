using UnityEngine;

public class HUDManager : MonoBehaviour
{
	public HUDTopBar _HUDTopBar;

	/// <summary>
	/// False hides the top bar's timer text and image, true shows them.
	/// </summary>
	public bool ShowTopBar
	{
		set
		{
			_HUDTopBar.Hide = !value;
		}
	}

	private void Awake()
	{
		#region Null Checks
		Check.Null(_HUDTopBar);
		#endregion
	}
}
