// Stand-in for the analytics SDK's helper: it holds the screen code the game sets.
namespace IMO
{
	public class GalriTraUtils
	{
		public static GalriTraUtils THIS = new GalriTraUtils();

		public int temp;
	}
}
