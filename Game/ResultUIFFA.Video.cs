//看完视频的奖励：再发一次本局的金币和钻石
public partial class ResultUIFFA
{
	public void VideoCallBack_FFA()
	{
		Adunion4Unity.Instance.HiddenVideoIcon();
		GamePlayerprefs.instance.add_money(coins);
		GamePlayerprefs.instance.add_diamond(diamonds);
		// Only coins go to the dialog; diamonds are credited without being shown there.
		Adunion4Unity.Instance.ShowVideoRewardDlg(coins);
	}
}
