/// <summary>
/// Tutorial subclass that hides the HUD top bar after base setup. Its region hook is empty, so only
/// the base time-scale and text handling applies.
/// </summary>
public class Tutorial1 : Tutorial
{
	private const string kTapToJumpRegionID = "TapToJump";

	public override void Start()
	{
		base.Start();
		_HUDManager.ShowTopBar = false;
	}

	protected override void HandleRegionChange(TutorialRegion region)
	{
	}
}
