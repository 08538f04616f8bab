//游戏界面状态，gamebackctl 的状态栈用它
public enum GameUIState
{
	/// <summary>
	/// GameUIController pushes every value here except mainui and rate.
	/// </summary>
	loading,
	mainui,
	inter,
	rankui,
	pieceui,
	result,
	rate
}
