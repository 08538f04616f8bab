//时间显示
public class MyMath
{
	//秒数转为 "hh:mm:ss"
	public static string longtimeset(int seconds)
	{
		if(seconds < 0)
			seconds = 0;
		// 3725 gives 01:02:05; hours are not capped, so 360000 gives 100:00:00.
		return (seconds/3600).ToString("00")+":"+(seconds%3600/60).ToString("00")+":"+(seconds%60).ToString("00");
	}

	//秒数转为 "mm:ss"
	public static string TimeSet(float seconds)
	{
		int s = (int)seconds;
		if(s < 0)
			s = 0;
		// Minutes do not roll into hours: 3725.9 gives 62:05.
		return (s/60).ToString("00")+":"+(s%60).ToString("00");
	}
}
