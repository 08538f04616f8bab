//关卡组解锁需要的总星数
public class LevelLockData
{
	/// <summary>
	/// MenuDataController exposes this array as levellockinfo.
	/// </summary>
	public int maxstar;
}
