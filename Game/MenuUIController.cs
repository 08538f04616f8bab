/*
 * Routes the menu scene's screens. The enable methods show a screen and push a MenuUIState on
 * MenuBackController, and most disable methods hide it and pop, so back steps through screens in
 * reverse. Start reads every saved section from MenuPlayerprefs and applies elapsed energy
 * recovery. It then opens the screen named by the static beginshow. startgame records the mode and
 * loads the loading scene with the game scene as its next step.
 */
using UnityEngine;
using System;
//菜单场景的界面控制：打开、关闭各界面，并通过 MenuBackController 记录界面状态
public class MenuUIController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so other scripts can use it from their Start onward.
	/// </summary>
	public static MenuUIController instance;
	//载入菜单时先打开哪个界面（游戏结果界面在回菜单前设置）
	public static BeginShow beginshow = BeginShow.main;

	public MainUI mainui;
	public GarageUI garageui;
	public ExitUI exitui;
	public BattleUI battleui;
	public RewardUI rewardui;
	public ChallengeUI challengeui;
	public ChargeUI chargeui;
	public SaleUI saleui1;
	public SaleUI saleui2;
	public UplineUI uplineui;
	public EffectUI effectui;
	public JikuCamera jikucam;
	public GetPieceUI getpieceui;
	public ShowPieceUI pieceui;

	//没有自己脚本的界面
	public GameObject levelui;
	public GameObject startui;
	public GameObject upgradeui;
	public GameObject junxianui;
	public GameObject challinfoui;
	public GameObject dailybonusui;
	public OptionUI optionui;
	public GameObject creditsui;
	public GameObject boxinfoui;
	public GameObject hitinfoui;
	public UILabel hitinfolabel;
	public GameObject guideui;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		// The static is cleared only if it still points here, so a newer instance that has already
		// registered is not wiped.
		if(instance == this)
		{
			instance = null;
		}
	}

	void Start()
	{
		// The guide overlay closes on any click.
		UIEventListener.Get(guideui).onClick = OnClickguide;
		OptionUI.readoption();

		MenuPlayerprefs mp = MenuPlayerprefs.instance;
		// These reads fill MenuPlayerprefs before show_planetime uses the energy values and before
		// any screen opens.
		mp.readBaseData();
		mp.readAllLevel();
		mp.readpiece();
		mp.readbox();
		mp.readachievement();
		mp.readdailytask();
		mp.readChallenge();
		mp.readchall_hint();
		mp.readStoreData();
		mp.readstartplane();
		// Recovery is applied before a screen opens, so the top bar shows the restored energy.
		show_planetime();

		if(beginshow == BeginShow.main)
		{
			enable_mainui();
			return;
		}
		NGUITools.SetActive(mainui.gameObject,false);
		switch(beginshow)
		{
			// The battleui and levelui states are both pushed, in that order.
			case BeginShow.level:
				enable_battleui();
				enable_levelui();
				break;
			// The energy page of the shop is stacked on top of the same two screens.
			case BeginShow.level_energy:
				enable_battleui();
				enable_levelui();
				enable_chargeui(2);
				break;
			case BeginShow.garage:
				// StartPlane was just read by readstartplane above.
				enable_garage(mp.StartPlane);
				break;
		}
	}

	/// <summary>
	/// show and hide pair a visibility change with a state push or pop, while screens with their
	/// own scripts are called directly.
	/// </summary>
	void show(GameObject obj,MenuUIState state)
	{
		NGUITools.SetActive(obj,true);
		MenuBackController.instance.ChangeMenuUIstate(state);
	}

	void hide(GameObject obj)
	{
		NGUITools.SetActive(obj,false);
		MenuBackController.instance.BackMenuUIstate();
	}

	public void enable_mainui()
	{
		mainui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.mainui);
	}

	public void enable_garage(int plane)
	{
		garageui.enable(plane);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.garageui);
	}

	public void disable_garage(bool isreset)
	{
		garageui.disable(isreset);
		MenuBackController.instance.BackMenuUIstate();
	}

	public void enable_battleui()
	{
		battleui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.battleui);
	}

	public void disable_battleui()
	{
		hide(battleui.gameObject);
	}

	public void enable_levelui()
	{
		show(levelui,MenuUIState.levelui);
	}

	public void disable_levelui()
	{
		hide(levelui);
	}

	public void disable_startui()
	{
		hide(startui);
	}

	//page 0 宝箱，1 成就
	public void enable_rewardui(int page)
	{
		rewardui.enable(page);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.rewardui);
	}

	public void disable_rewardui()
	{
		hide(rewardui.gameObject);
	}

	public void enable_upgradeui(int plane)
	{
		show(upgradeui,MenuUIState.upgradeui);
	}

	public void disable_upgradeui()
	{
		hide(upgradeui);
	}

	//page 0 金币，1 钻石，2 体力
	public void enable_chargeui(int page)
	{
		chargeui.enable(page);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.chargeui);
	}

	public void disable_chargeui()
	{
		hide(chargeui.gameObject);
	}

	public void enable_challengeui(int hintid)
	{
		challengeui.enable(hintid);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.challengeui);
	}

	public void disable_challengeui()
	{
		hide(challengeui.gameObject);
	}

	public void enable_getpieceui(PieceData pd)
	{
		getpieceui.enable(pd);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.getpiece);
	}

	// GetPieceUI.disable pops the state itself.
	public void disable_getpieceui()
	{
		getpieceui.disable();
	}

	public void enable_pieceui(PieceData pd)
	{
		pieceui.enable(pd);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.showpieceui);
	}

	// ShowPieceUI.disable pops the state itself.
	public void disable_pieceui()
	{
		pieceui.disable();
	}

	public void enable_junxianui()
	{
		show(junxianui,MenuUIState.showjunxian);
	}

	public void disable_junxianui()
	{
		hide(junxianui);
	}

	public void disable_challinfoui()
	{
		hide(challinfoui);
	}

	public void enable_exitui()
	{
		exitui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.exitui);
	}

	// ExitUI.disable pops the state itself.
	public void disable_exitui()
	{
		exitui.disable();
	}

	public void enable_dailybonusui()
	{
		show(dailybonusui,MenuUIState.bonusui);
	}

	public void disable_dailybonusui()
	{
		hide(dailybonusui);
	}

	public void enable_optionui()
	{
		optionui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.optionui);
	}

	public void disable_optionui()
	{
		hide(optionui.gameObject);
	}

	public void disable_creditsui()
	{
		hide(creditsui);
	}

	public void enable_saleui1()
	{
		saleui1.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.sale1);
	}

	// SaleUI.disable pops the state itself.
	public void disable_saleui1()
	{
		saleui1.disable();
	}

	public void enable_saleui2()
	{
		saleui2.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.sale2);
	}

	public void disable_saleui2()
	{
		saleui2.disable();
	}

	public void disable_boxinfoui()
	{
		hide(boxinfoui);
	}

	//提示框：需要的军衔或武器名字，2秒后自己消失
	public void enable_hitinfoui(hitinfoid id,string name)
	{
		if(id == hitinfoid.rank)
		{
			// The text depends only on whether id is rank; every other hitinfoid gets the equip
			// message.
			hitinfolabel.text = "Requires the rank of " + name;
		}
		else
		{
			hitinfolabel.text = name + ": equip it in the upgrade screen";
		}
		NGUITools.SetActive(hitinfoui,true);
		// CancelInvoke drops a pending hide, so a second tip shown within 2 s still stays its full
		// 2 s.
		CancelInvoke();
		Invoke("disable_hitinfoui",2f);
	}

	public void disable_hitinfoui()
	{
		NGUITools.SetActive(hitinfoui,false);
	}

	//新手引导：显示时返回键无效，关闭时引导结束
	public void enable_guideui(bool isshow)
	{
		NGUITools.SetActive(guideui,isshow);
		GlobalInf.menuuifirst = isshow;
		// setmenufirst runs only when the guide closes while menufirst is still non-zero.
		if(!isshow && MenuPlayerprefs.instance.menufirst != 0)
		{
			MenuPlayerprefs.instance.setmenufirst();
		}
	}

	public void OnClickguide(GameObject btn)
	{
		enable_guideui(false);
	}

	//开始游戏：模式、关卡或难度已设置，经过 MidLoading 载入游戏场景
	public void startgame(GlobalInf.GameMode mode)
	{
		GlobalInf.gamemode = mode;
		GlobalInf.gameover = false;
		// Scene loading completes on the next frame, so setting MidLoading.loadlevel after this
		// call still happens before the new scene starts.
		Application.LoadLevel(1);
		MidLoading.loadlevel = 2;
	}

	//打开当前打折阶段的界面
	public void AutoSaleui()
	{
		// saleid 0 opens the first sale and 2 the second; any other value opens nothing.
		if(MenuPlayerprefs.instance.saleid == 0)
		{
			enable_saleui1();
		}
		else if(MenuPlayerprefs.instance.saleid == 2)
		{
			enable_saleui2();
		}
	}

	// Energy comes back one point every 5 minutes from EnergyStartTime (the rate the reminders
	// assume); the clock moves on by the points given, and stops when energy is full.
	public void show_planetime()
	{
		MenuPlayerprefs mp = MenuPlayerprefs.instance;
		// Recovery is skipped when energy is full or the stored start time is "1".
		if(mp.allenergy < mp.maxenergy && mp.EnergyStartTime != "1")
		{
			long start = Int64.Parse(mp.EnergyStartTime);
			// 17 minutes since the start is 1020 s, and 1020/300 gives 3 points; integer division
			// drops the remaining 120 s.
			int points = (int)((DateTime.Now.Ticks - start) / TimeSpan.TicksPerSecond / 300);
			// With 3 points the start moves 900 s later, so the 120 s already waited count toward
			// the next point.
			if(points > 0 && !mp.recoverEnergy(points))
			{
				mp.SetEnergyStarttime((start + points * 300 * TimeSpan.TicksPerSecond).ToString());
			}
		}
		// The top bar refreshes whether or not energy changed.
		uplineui.infoUpdate(false);
	}

	public void updateenergy()
	{
		uplineui.infoUpdate(false);
	}
}
