namespace Mola
{
	//碎片来源的一项：关卡（curlv 关卡编号）、无限模式（curlv -5）或挑战（curlv 难度）
	public class gotoinfo
	{
		public bool islock;
		public int curlv;
		public GlobalInf.GameMode mode = GlobalInf.GameMode.level;
	}
}
