//一架飞机的战绩：击落数和阵亡数
public class fightinfo
{
	public int killnum_plane;
	/// <summary>
	/// Zero means never shot down; check_star counts those planes as still flying.
	/// </summary>
	public int diednum;
}
