// Stand-in for Unity's Gradient: nothing sets keys here, so it is white all along.
namespace UnityEngine
{
	public class Gradient
	{
		public Color Evaluate(float time) => Color.white;
	}
}
