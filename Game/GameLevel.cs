//一个剧情关卡：奖励、体力、掉落、三个星级任务和敌人数量
public class GameLevel
{
	public int success_exp;
	public int success_gold;
	public int energy;
	/// <summary>
	/// MenuDataController.Getpiecelevel scans these for a piece id and lists each level once.
	/// </summary>
	public DropItem[] dropitem;
	public LevelStar[] tasks;
	public int enemyplanes;
	public int enemybuildings;
	public int friendplanes;
}
