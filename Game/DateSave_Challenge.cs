//挑战模式次数信息
public struct DateSave_Challenge
{
	/// <summary>
	/// The time is kept as text next to the challenge count.
	/// </summary>
	public string challengetime;
	public int challengenum;
}
