/*
 * Drives the game scene's screens through gamebackctl's state stack: the enable methods push a
 * GameUIState, and disable_inter pops one. Awake resets the loading progress, the tip index and
 * the loading_over and gameover statics, because static values carry over from the previous game.
 * Start pushes the loading state and opens the loading screen. enable_result hides the flight UI
 * and opens the result screen that matches GlobalInf.gamemode.
 */
using UnityEngine;
//游戏场景的界面：载入、引导、飞行界面、弹窗和各模式的结算
public class GameUIController : MonoInstance<GameUIController>
{
	public GameLoad loadui;
	public ResultUI_level_win levelwinui;
	public ResultUI_level_lose levelloseui;
	public ResultUIFFA ffaui;
	public ResultUISur surui;
	public ResultUITDM tdmui;
	public ShowRankUI rankui;
	public ShowPieceUI pieceui;
	//第一局的引导，点击关闭
	public GameObject interui;
	//飞行界面
	public GameObject mainui;

	protected override void Awake()
	{
		base.Awake();
		// A new game: the loading screen starts again from 0 with a random tip.
		GameLoad.curprogress = 0;
		// Random.Range with int bounds excludes the upper bound, so the index stays inside tips.
		GameLoad.tipsindex = Random.Range(0,GlobalInf.tips.Length);
		GlobalInf.loading_over = false;
		GlobalInf.gameover = false;
	}

	void Start()
	{
		// Clicking the guide overlay closes it through disable_inter, which pops the state pushed
		// by enable_inter.
		UIEventListener.Get(interui).onClick = disable_inter;
		gamebackctl.instance.ChangeGameUIstate(GameUIState.loading);
		loadui.enable();
	}

	public void enable_inter()
	{
		NGUITools.SetActive(interui,true);
		gamebackctl.instance.ChangeGameUIstate(GameUIState.inter);
	}

	public void disable_inter(GameObject btn)
	{
		NGUITools.SetActive(interui,false);
		gamebackctl.instance.BackGameUIstate();
	}

	public void showmainui()
	{
		NGUITools.SetActive(mainui,true);
	}

	public void enable_rankui()
	{
		gamebackctl.instance.ChangeGameUIstate(GameUIState.rankui);
		rankui.enable();
	}

	public void enable_pieceui(PieceData pd)
	{
		gamebackctl.instance.ChangeGameUIstate(GameUIState.pieceui);
		pieceui.enable(pd);
	}

	//win 只对关卡有用；第一局输了显示升级引导
	public void enable_result(bool win)
	{
		NGUITools.SetActive(mainui,false);
		gamebackctl.instance.ChangeGameUIstate(GameUIState.result);
		switch (GlobalInf.gamemode)
		{
		case GlobalInf.GameMode.level:
			// Only level mode uses win; the other modes ignore it.
			if (win)
				levelwinui.enable();
			else
				levelloseui.enable(GlobalInf.gamefirst);
			break;
		case GlobalInf.GameMode.survival:
			surui.enable();
			break;
		case GlobalInf.GameMode.team:
			tdmui.enable();
			break;
		case GlobalInf.GameMode.ffa:
			ffaui.enable();
			break;
		}
	}
}
