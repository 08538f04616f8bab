/*
 * Builds the menu scene (level 0) from saves written straight into PlayerPrefs. It then drives the
 * scene with TestWorld commands and with calls on the store, ad and platform singletons. Open
 * resets the world, writes menufirst 0 so the first-run guide stays away, adds the test's saves
 * before loading the menu, and runs half a second of frames. Screens are checked by finding
 * objects by name or slash path through Program.Find, and by MenuBackController's current state.
 * Balances are checked through MenuPlayerprefs and PlayerPrefs.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The menu scene (level 0) as the example builds it, driven by the example's commands.
public class MenuTests
{
	static MenuPlayerprefs Prefs => MenuPlayerprefs.instance;
	static MenuUIState State => MenuBackController.instance.curstate;

	// A fresh world with the saves already set, then the menu loaded and its first frames run.
	static void Open(params (string key, int val)[] saves)
	{
		TestWorld.Reset();
		PlayerPrefs.SetInt("menufirst", 0);
		foreach (var s in saves)
			PlayerPrefs.SetInt(s.key, s.val);
		TestWorld.Load(0);
		PlayerLoop.Run(0.5f);
	}

	static void Do(params string[] commands)
	{
		// Do returns null for a command that worked, and any other answer fails the test.
		foreach (string c in commands)
			Assert.Null(TestWorld.Do(c));
	}

	/// <summary>
	/// Text and Lit throw if Program.Find returns null, so Shown is the way to check for absence.
	/// </summary>
	static string Text(string name) => Program.Find(name).GetComponent<UILabel>().text;
	static bool Shown(string name) => Program.Find(name) != null;
	static bool Lit(string name) => Program.Find(name).GetComponent<UISprite>().enabled;

	[Fact]
	public void MainMenuShowsPlaneRankHintsAndOpensScreens()
	{
		TestWorld.Reset();
		TestWorld.Load(0);
		// With no saves the first-run guide is up, and Escape does not open the exit dialog under
		// it.
		Assert.True(Shown("guideui"));
		Do("key escape");
		Assert.False(Shown("exitui"));
		Do("click guideui");
		Assert.Equal(0, Prefs.menufirst);
		PlayerLoop.Run(0.5f);
		Assert.Equal("Airman Basic", Text("currankname"));
		Assert.Equal("F-5 Tiger", Text("planenamelabel"));
		Assert.True(Lit("challengebtn/hint"));
		Assert.False(Lit("downline/storebtn/hint"));
		Do("click battlebtn");
		Assert.Equal(MenuUIState.battleui, State);
		Assert.False(Shown("mainui"));
		// Entering the battle screen loads the chosen plane's stats into GlobalInf: 300 heal and 6
		// for the machine gun.
		Assert.Equal(300, GlobalInf.CurPlayerAtt.curhealatt);
		Assert.Equal(6, GlobalInf.CurPlayerAtt.curweapon.machgun);
	}

	[Fact]
	public void HintsComeOnlyWhileTheMenuIsShowing()
	{
		TestWorld.Reset();
		PlayerPrefs.SetInt("menufirst", 0);
		TestWorld.Load(0);
		MainUI main = MenuUIController.instance.mainui;
		Do("click battlebtn", "wait 0.5");
		// The hint is off while the battle screen covers the menu and comes back on after Escape
		// returns to it.
		Assert.False(main.challengehint.enabled);
		Do("key escape", "wait 0.5");
		Assert.True(main.challengehint.enabled);
	}

	[Fact]
	public void LastAndNextWrapAroundTheUnlockedPlanes()
	{
		// Saving 0 under planelock2 and planelock5 opens two more planes.
		Open(("planelock2", 0), ("planelock5", 0));
		Do("click mainui/midarea/lastbtn");
		Assert.Equal("MiG-29 Fulcrum", Text("planenamelabel"));
		// A click straight after the last one is ignored. After 1.1 s, Next wraps back to the
		// first plane.
		Do("click mainui/midarea/nextbtn");
		Assert.Equal("MiG-29 Fulcrum", Text("planenamelabel"));
		Do("wait 1.1", "click mainui/midarea/nextbtn");
		Assert.Equal("F-5 Tiger", Text("planenamelabel"));
	}

	[Fact]
	public void SaleCountsDownAndMovesOnWhenItRunsOut()
	{
		Open();
		Do("wait 0.6");
		Assert.Equal("47:59:59", Text("saletimelabel"));
		Do("click salebtn");
		Assert.Equal(MenuUIState.sale1, State);
		Do("key escape");
		Assert.Equal(MenuUIState.mainui, State);
		// With two seconds left on the sale clock, the sale runs out inside the three-second wait,
		// moves on to id 1 and hides.
		MainUI.caltime = 2;
		Do("wait 3");
		Assert.Equal(1, Prefs.saleid);
		Assert.False(Shown("saleobj"));
	}

	[Fact]
	public void AtLevel17TheSecondStageFollowsAndPopsUpOnce()
	{
		// At curlevel 17, a save at sale 1 moves on to sale 2, pops it up and clears popsaleflag
		// so it does not pop up again.
		Open(("curlevel", 17), ("saleid", 1), ("popsaleflag", 1));
		Assert.Equal(2, Prefs.saleid);
		Assert.Equal(MenuUIState.sale2, State);
		Assert.Equal(0, PlayerPrefs.GetInt("popsaleflag"));
	}

	[Fact]
	public void SalePurchaseGivesItsPackAndClosesTheSale()
	{
		Open();
		Do("click salebtn");
		Platform.Instance.OnPurchaseSuccess("sale_499");
		Assert.Equal(MenuUIState.mainui, State);
		Assert.False(Shown("saleui1"));
		// Starting from 200 coins and 20 gems, the pack brings them to 6200 and 150, unlocks plane
		// 2 and moves the sale on to id 1.
		Assert.Equal(6200, Prefs.allmoney);
		Assert.Equal("150", Text("gemlabel"));
		Assert.Equal(0, Prefs.DS_Plane[2].islock);
		Assert.Equal(1, Prefs.saleid);
	}

	[Fact]
	public void HangarBuysAPlaneWithGems()
	{
		// A rank from 500 exp allows plane 2, and 100 gems cover its price of 60, leaving 40.
		Open(("exp", 500), ("diamond", 100));
		Do("click downline/storebtn");
		GarageUI garage = MenuUIController.instance.garageui;
		Assert.Equal(0, garage.lastwi.alpha);
		Do("click item2");
		Assert.Equal("F-4 Phantom", Text("garageui/left/planenamelabel"));
		Assert.Equal("633", Text("left/speed"));
		Assert.Equal("60", Text("buynumlabel"));
		Do("click buybtn");
		Assert.Equal(MenuUIState.confirm_buyplane, State);
		Do("click okbtn");
		Assert.Equal(40, Prefs.alldiamond);
		Assert.Equal(0, Prefs.DS_Plane[2].islock);
		// The bought plane is saved as startplane.
		Assert.Equal(2, PlayerPrefs.GetInt("startplane"));
		Assert.Equal(MenuUIState.garageui, State);
	}

	[Fact]
	public void TooFewGemsOpensTheShopAndSpendsNothing()
	{
		Open(("exp", 500));
		// With 20 gems against a price of 60, ok opens the gem shop and spends nothing, and Escape
		// goes back to the hangar.
		Do("click downline/storebtn", "click item2", "click buybtn", "click okbtn");
		Assert.Equal(MenuUIState.chargeui, State);
		Assert.True(Shown("gempage"));
		Assert.Equal(20, Prefs.alldiamond);
		Assert.Equal(1, Prefs.DS_Plane[2].islock);
		Do("key escape");
		Assert.Equal(MenuUIState.garageui, State);
	}

	[Fact]
	public void RankTooLowShowsTheHintAndNoConfirm()
	{
		// With 500 exp plane 2 shows no lock. With no exp it shows the lock, and buying only names
		// the rank it needs.
		Open(("exp", 500));
		MenuUIController.instance.enable_garage(2);
		Assert.False(Lit("lockflag"));
		Open(("diamond", 100));
		Do("click downline/storebtn", "click needrankbtn");
		Assert.Equal("Requires the rank of Airman Basic", Text("hitinfoui/infolabel"));
		Do("click item2");
		Assert.True(Lit("lockflag"));
		Do("click buybtn");
		Assert.Equal("Requires the rank of Airman First Class", Text("hitinfoui/infolabel"));
		Assert.Equal(MenuUIState.garageui, State);
		Do("wait 2.1");
		Assert.False(Shown("hitinfoui"));
	}

	[Fact]
	public void PlaneViewAndRedDots()
	{
		Open(("exp", 200));
		Do("click downline/storebtn");
		// An unseen plane's red dot goes off once it is viewed, and planehint1 is saved as 0.
		Assert.True(Lit("item1/hint"));
		Do("click item1");
		Assert.False(Lit("item1/hint"));
		Assert.Equal(0, PlayerPrefs.GetInt("planehint1"));
		// Dragging across the show area opens the plane view, and leaving it locks the orbit
		// camera again.
		Do("drag showarea 9 0");
		Assert.Equal(MenuUIState.showplaneui, State);
		Do("key escape");
		Assert.Equal(MenuUIState.garageui, State);
		Assert.True(MenuUIController.instance.jikucam.lockCamera);
	}

	[Fact]
	public void PartsPopupListsSourcesAndReusesRows()
	{
		Open();
		Do("click downline/storebtn", "click item3", "click piecebtn");
		GetPieceUI pop = MenuUIController.instance.getpieceui;
		// Plane 3's part lists 12 sources, and locked ones show the lock flag.
		Assert.Equal(12, pop.havelist.Count);
		Assert.Equal("Level 1-4", Text("getpieceui/window/list/item0/namelabel"));
		Assert.True(Lit("list/item1/lockflag"));
		Assert.Equal("Endless Mode", Text("list/item8/namelabel"));
		Do("click getpieceui/window/closebtn", "wait 0.6");
		Assert.False(Shown("getpieceui"));
		Assert.Equal(MenuUIState.garageui, State);
		// Reopened for piece 1, the popup fills 3 rows, and one frame later the unused rows from
		// item3 on are gone.
		MenuUIController.instance.enable_getpieceui(GameData.Getpiece(1));
		Assert.Equal(3, pop.havelist.Count);
		PlayerLoop.Frame();
		Assert.False(Shown("list/item3"));
	}

	[Fact]
	public void ExitDialogNoAndYes()
	{
		Open();
		Do("key escape");
		Assert.Equal(MenuUIState.exitui, State);
		Assert.Equal(new Vector3(0, 167, 0), Program.Find("exitui/up").transform.localPosition);
		Do("click nobtn");
		Assert.Equal(MenuUIState.mainui, State);
		Assert.False(Shown("exitui"));
		Do("key escape", "wait 0.1", "click yesbtn");
		Assert.True(PlayerLoop.QuitRequested);
	}

	[Fact]
	public void EscapeClosesTheTopScreenAndHomeAndHangarButtonsWalkBack()
	{
		Open(("exp", 500));
		Do("click downline/storebtn", "click item2", "click buybtn", "click okbtn", "click hangarbtn");
		Assert.Equal(MenuUIState.garageui, State);
		Do("click upgradebtn", "key escape");
		Assert.Equal(MenuUIState.garageui, State);
		Do("click item3", "click piecebtn", "click homebtn");
		Assert.Equal(MenuUIState.mainui, State);
		Assert.True(Shown("mainui"));
		Assert.False(Shown("garageui") || Shown("getpieceui"));
		// Home clears the back stack down to the loading entry, so Escape on the main menu asks to
		// exit.
		Assert.Equal(MenuUIState.loading, Assert.Single(MenuBackController.instance.prestate));
		Do("key escape");
		Assert.Equal(MenuUIState.exitui, State);
		// Under the first run's guide the home and hangar buttons take no back step, and return.
		TestWorld.Reset();
		TestWorld.Load(0);
		Do("click battlebtn");
		// These clicks run on another thread with a five-second limit, so a hang fails the test
		// instead of stopping the run. Under the guide, neither button leaves the battle screen.
		Assert.True(System.Threading.Tasks.Task.Run(() => Do("click hangarbtn", "click homebtn")).Wait(5000));
		Assert.Equal(MenuUIState.battleui, State);
	}

	[Fact]
	public void BeginShowOpensTheLevelListAndEnergyShop()
	{
		TestWorld.Reset();
		MenuUIController.beginshow = BeginShow.level_energy;
		TestWorld.Load(0);
		// level_energy opens the level list with the energy page over it, and three Escapes lead
		// back to the main menu.
		Assert.True(Shown("energypage") && Shown("levelui") && !Shown("mainui"));
		Do("key escape", "key escape", "key escape");
		Assert.Equal(MenuUIState.mainui, State);
	}

	[Fact]
	public void ALevelStartsWhenItsGroupIsOpenAndItsEnergyIsSpent()
	{
		Open(("energy", 7));
		// Level 6 is in group 1, which is still closed, so nothing loads.
		Do("play level 6");
		Assert.Equal(0, Application.loadedLevel);
		// Level 0 loads scene 2 and spends 5 of the 7 energy, and with 2 left level 1 then opens
		// the energy shop.
		Do("play level 0");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("energy"));
		Assert.True(GlobalInf.gamefirst);
		Do("load 0", "play level 1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(MenuUIState.chargeui, State);
		Assert.True(Shown("energypage"));
	}

	[Fact]
	public void OptionsSetSteeringAndQualityAndSurviveARestart()
	{
		Open();
		Do("click settingbtn", "click ctrlbtn", "click qualitybtn");
		Assert.Equal("Quality: High", Text("qualitylabel"));
		// These values change in memory only, so reloading the menu brings back the saved choices.
		GlobalInf.PlaneCtrlType = GlobalInf.CtrlType.joystick;
		GlobalInf.CurrentQuality = GlobalInf.QualityKind.Middle;
		Do("load 0");
		Assert.Equal(GlobalInf.CtrlType.gravity, GlobalInf.PlaneCtrlType);
		Assert.Equal(GlobalInf.QualityKind.High, GlobalInf.CurrentQuality);
		Do("play ffa 0", "wait 4", "tilt 0.5 0", "wait 2");
		Assert.Equal(356f, Program.Find("camrig").transform.localEulerAngles.x, 0);
		Assert.All(AIPool.instance.planes, p => Assert.True(p.ishavescale));
	}

	[Fact]
	public void SavesSurviveAReloadAndEnergyAndLevelGroupsComeBack()
	{
		TestWorld.Reset();
		PlayerPrefs.SetInt("exp", 200);
		PlayerPrefs.SetInt("coin", 5000);
		PlayerPrefs.SetInt("energy", 10);
		// The energy timer started 11 minutes ago, so 10 energy grows to 12 of 30 on load.
		PlayerPrefs.SetString("energystarttime", DateTime.Now.AddMinutes(-11).Ticks.ToString());
		PlayerPrefs.SetInt("curlevel", 6);
		PlayerPrefs.SetInt("biglevel0", 1222222);
		TestWorld.Load(0);
		Assert.Equal("12/30", Text("energylabel"));
		// Plane 1 costs 3000 of the 5000 coins, and the 2000 left cannot pay another 3000.
		Do("click guideui", "click downline/storebtn", "click item1", "click buybtn", "click okbtn");
		Assert.False(Prefs.DecMoney(3000));
		// Six levels at 2 stars make 12, which opens group 1.
		Assert.Equal(1000000, Prefs.biglevelinfo[1]);
		TestWorld.Load(0);
		Assert.Equal(2000, Prefs.allmoney);
		Assert.Equal(0, Prefs.DS_Plane[1].islock);
		Assert.Equal("MiG-21 Fishbed", Text("planenamelabel"));
		Assert.False(Shown("guideui"));
		Prefs.SetExp();
		Assert.Equal(3, Prefs.GetExp().level);
		// 200000 exp is saved as 180958, at rank 19.
		Prefs.allexp = 200000;
		Prefs.SetExp();
		Assert.Equal(19, Prefs.GetExp().level);
		Assert.Equal(180958, PlayerPrefs.GetInt("exp"));
	}

	[Fact]
	public void FinishedDailyTaskLightsTheRewardHintUntilANewDay()
	{
		// On the first load a count of 3 does not light the hint. Once the count is written again
		// and the menu reloaded, it does.
		Open(("daytask1", 3));
		Assert.False(Lit("rewardbtn/hint"));
		PlayerPrefs.SetInt("daytask1", 3);
		TestWorld.Load(0);
		Do("wait 0.5");
		Assert.True(Lit("rewardbtn/hint"));
	}

	[Fact]
	public void PurchasesGrantTheirSkuAndTheStoreAnswersUnpaid()
	{
		Open();
		// gold_499 and coin_199 bring 20 gems to 150 and 200 coins to 5200.
		Platform.Instance.OnPurchaseSuccess("gold_499");
		Platform.Instance.OnPurchaseSuccess("coin_199");
		Assert.Equal("150", Text("gemlabel"));
		Assert.Equal("5200", Text("coinlabel"));
		// sale_999 unlocks plane 5 and moves the sale to id 3, where no sale is shown.
		Platform.Instance.OnPurchaseSuccess("sale_999");
		Assert.Equal(MenuUIState.mainui, State);
		Assert.Equal(0, Prefs.DS_Plane[5].islock);
		Assert.Equal(3, Prefs.saleid);
		Assert.False(Shown("saleobj"));
		// A billing request that the store answers without payment grants no gems.
		Platform.Billing(6);
		PlayerLoop.Run(1);
		Assert.Equal(150, Prefs.alldiamond);
	}

	[Fact]
	public void VideoPaysGemsOnTheMenuAndCoinsInTheHangar()
	{
		Open();
		// Result 0 pays 5 gems once the video icon is tapped on the menu. Result 1 in the hangar
		// pays 500 coins.
		AdVedioCallBack.Instance.handleResult("0");
		Do("touch began 790 470", "touch ended 790 470");
		Assert.Equal(25, Prefs.alldiamond);
		Do("click downline/storebtn");
		AdVedioCallBack.Instance.handleResult("1");
		Assert.Equal(700, Prefs.allmoney);
	}

	[Fact]
	public void DailyBonusOpensWhileTheServerAllows()
	{
		// The flag is cleared first so the test can see that opening the daily bonus sets it.
		Platform.IsHaveshowFakeLoadingover = false;
		Open();
		Assert.Equal(1, Platform.GetBonusCount());
		Do("click dailybtn", "wait 0.6");
		Assert.Equal(MenuUIState.bonusui, State);
		Assert.True(Platform.IsHaveshowFakeLoadingover);
		Platform.SetBonusCount();
		Assert.Equal(-1, Platform.GetBonusCount());
		string png = null;
		// The screenshot coroutine hands back a file path after a frame, and every PNG file begins
		// with the byte 0x89.
		Platform.Instance.StartCoroutine(Platform.Instance.TakeScreenshot(null, p => png = p));
		PlayerLoop.Frame();
		Assert.Equal(0x89, File.ReadAllBytes(png)[0]);
	}

	[Fact]
	public void SaleTimerIsTwoDaysFromFirstOpenAndKept()
	{
		TestWorld.Reset();
		// Clearing the private initialized flag makes DoodlePreferences read its saves again, as
		// on a new start.
		FieldInfo init = typeof(DoodlePreferences).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static);
		init.SetValue(null, false);
		DoodlePreferences.SetOnSaleBuyCount(2);
		long left = DoodlePreferences.GetTimeOnSaleLeft();
		// Two days is 172800 seconds, with 5 s of slack for the test's own run time.
		Assert.InRange(left, 2 * 86400 - 5, 2 * 86400);
		init.SetValue(null, false);
		// After a fresh read, the buy count persists, the first-open flag is gone and the end time
		// has not moved.
		Assert.Equal(2, DoodlePreferences.GetOnSaleBuyCount());
		Assert.False(DoodlePreferences.isFirstOpen);
		Assert.InRange(DoodlePreferences.GetTimeOnSaleLeft(), left - 5, left);
	}

	[Fact]
	public void MenuCamerasTurnByDragAndTouch()
	{
		Open(("exp", 500));
		Transform cam = Program.Find("maincamera").transform;
		// The main camera looks at the origin to within a degree.
		Assert.True(Vector3.Angle(cam.forward, -cam.position) < 1);
		Transform show = Program.Find("showplane").transform;
		float y = show.eulerAngles.y;
		Do("drag rotatearea 10 0");
		Assert.NotEqual(y, show.eulerAngles.y);
		Do("click downline/storebtn", "drag showarea 9 0", "wait 0.6");
		JikuCamera jiku = MenuUIController.instance.jikucam;
		Assert.False(jiku.lockCamera);
		Do("touch began 400 240", "touch moved 400 240 20 60");
		// A touch move of (20, 60) gives rotationY 10, and rotationX keeps growing after the
		// finger lifts.
		Assert.Equal(10, jiku.rotationY);
		float x = jiku.rotationX;
		Do("touch ended 400 240", "wait 0.2");
		Assert.True(jiku.rotationX > x);
	}
}
