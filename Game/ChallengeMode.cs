//混战和团队战一个难度的数据
public class ChallengeMode
{
	/// <summary>
	/// Arrays of these are indexed by difficulty, and Getpiecechallenge reports that index as
	/// curlv.
	/// </summary>
	public ChallengeData challdata;
	public int enemyplanes;
	public int friendplanes;
}
