//挑战模式的奖励
public class ChallengeData
{
	public int exp;
	public int money;
	public int diamond;
	public int falseexp;
	public int falsemoney;
	/// <summary>
	/// Getpiecechallenge matches dropitem.dropid against a piece id in the free-for-all and team
	/// tables.
	/// </summary>
	public DropItem dropitem;
}
