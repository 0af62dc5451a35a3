// Stand-in for NorbeDor's achievement record: an achievement's id and percent complete.
namespace NorbeDor
{
	public class Achievement
	{
		public string Identifier;
		public float PercentComplete;
	}
}
