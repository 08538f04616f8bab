/*
 * Builds the menu scene's object tree. It first makes the ad callback and platform objects, each
 * only when one isn't already there, then the shared audio controller, then a "ui" root that
 * carries the menu's controller components and one child per screen. Each screen comes from a
 * helper that names its children, wires their components into the screen's fields and returns what
 * MenuUIController's field expects. Most screens start inactive; the upline bar, the main menu and
 * the effect screen start shown. Cameras and Show find the main menu's "midarea/viewarea" and
 * "midarea/rotatearea" by path, so MainScreen has to run before them.
 */
using System.Collections.Generic;
using UnityEngine;
using Mola;

// The menu scene (level 0): the menu's controllers and saves, every screen (only the main menu shown), the showcase
// plane models and the menu cameras, audio, the platform bridge and the ad callback object.
public static class MenuScene
{
	public static void Build()
	{
		// The ad callback object is made only while no Instance is set, so a menu built again does
		// not add a second one.
		if (AdVedioCallBack.Instance == null)
			Kit.Add<AdVedioCallBack>("AdVedioCallBack");
		// FindObjectOfType looks for any loaded Platform, so the bridge is created at most once
		// across builds of this scene.
		if (Object.FindObjectOfType(typeof(Platform)) == null)
			Kit.Add<Platform>("Platform");
		// Kit.Audio runs unconditionally, so every build of this scene adds an AudioController.
		Kit.Audio();

		GameObject ui = Kit.Obj("ui");
		MenuUIController mc = ui.AddComponent<MenuUIController>();
		// The back controller gets an empty history list to start from.
		ui.AddComponent<MenuBackController>().prestate = new List<MenuUIState>();
		ui.AddComponent<MenuPlayerprefs>();
		ui.AddComponent<MenuDataController>();

		mc.uplineui = Upline(ui);
		mc.mainui = MainScreen(ui);
		mc.garageui = Garage(ui);
		mc.getpieceui = GetPiece(ui);
		// The piece screen is built as a bare hidden component with no children of its own.
		mc.pieceui = Kit.Add<ShowPieceUI>("showpieceui", ui, false);
		mc.exitui = Exit(ui);

		mc.battleui = Kit.Add<BattleUI>("battleui", ui, false);
		Kit.Label("title", mc.battleui.gameObject, "Campaign");
		// The campaign screen's confirm box starts at alpha 0, so it and its children stay out of
		// the screen listing until something raises the alpha.
		mc.battleui.confirmwi = Kit.Add<UIWidget>("confirm", mc.battleui.gameObject);
		mc.battleui.confirmwi.alpha = 0;
		mc.rewardui = Kit.Add<RewardUI>("rewardui", ui, false);
		// Page order fixes the indexes: 0 is the box page and 1 is the achievements page.
		mc.rewardui.pages = new GameObject[] { Page(mc.rewardui.gameObject, "boxpage", "Boxes"), Page(mc.rewardui.gameObject, "achipage", "Achievements and daily tasks") };
		mc.challengeui = Kit.Add<ChallengeUI>("challengeui", ui, false);
		Kit.Label("title", mc.challengeui.gameObject, "Challenges: Free-for-all, Team Battle, Survival");
		mc.chargeui = Kit.Add<ChargeUI>("chargeui", ui, false);
		// Charge pages by index: 0 coins, 1 gems, 2 energy.
		mc.chargeui.pages = new GameObject[] { Page(mc.chargeui.gameObject, "coinpage", "Coins"), Page(mc.chargeui.gameObject, "gempage", "Gems"), Page(mc.chargeui.gameObject, "energypage", "Energy") };
		// Each sale screen records the MenuUIState it stands for, sale1 or sale2, next to its pack
		// text.
		mc.saleui1 = Sale(ui, "saleui1", MenuUIState.sale1, "Starter pack: F-4 Phantom, armour, missile, 6000 coins, 130 gems, 60 energy");
		mc.saleui2 = Sale(ui, "saleui2", MenuUIState.sale2, "Ace pack: MiG-29 Fulcrum with top armour, gun and missiles");
		// The effect screen is one of the few created active.
		mc.effectui = Kit.Add<EffectUI>("effectui", ui);

		mc.levelui = Plain(ui, "levelui", "Levels");
		mc.startui = Plain(ui, "startui", "Start mission");
		mc.upgradeui = Plain(ui, "upgradeui", "Upgrade");
		mc.junxianui = Plain(ui, "junxianui", "Ranks");
		mc.challinfoui = Plain(ui, "challinfoui", "Challenge info");
		mc.dailybonusui = Plain(ui, "dailybonusui", "Daily Bonus");
		mc.optionui = Kit.Add<OptionUI>("optionui", ui, false);
		Kit.Label("title", mc.optionui.gameObject, "Settings");
		mc.creditsui = Plain(ui, "creditsui", "Credits");
		mc.boxinfoui = Plain(ui, "boxinfoui", "Box info");
		// The hit-info popup is a plain hidden object whose label is held separately, so its text
		// can be set before it is shown.
		mc.hitinfoui = Kit.Obj("hitinfoui", ui, false);
		mc.hitinfolabel = Kit.Add<UILabel>("infolabel", mc.hitinfoui);
		mc.guideui = Plain(ui, "guideui", "Welcome, pilot! Pick your fighter in the hangar, then fly a battle. (tap to continue)");
		// The guide gets a listener of its own, so it takes clicks and is listed as a button.
		mc.guideui.AddComponent<UIEventListener>();

		// This has to follow MainScreen, because Cameras looks up the view area by path under
		// mainui.
		mc.jikucam = Cameras(mc.mainui);
		Show(mc.mainui);
	}

	/// <summary>
	/// When shown is false the sprite component is disabled, so the screen listing leaves it out,
	/// as it does a sprite with an empty name such as the rank flags.
	/// </summary>
	static UISprite Sprite(string name, GameObject parent, string sprite, bool shown = true)
	{
		UISprite sp = Kit.Add<UISprite>(name, parent);
		sp.spriteName = sprite;
		sp.enabled = shown;
		return sp;
	}

	static UIEventListener Button(string name, GameObject parent)
	{
		return Kit.Add<UIEventListener>(name, parent);
	}

	/// <summary>
	/// localPosition is set to `from` so the object starts at the tween's start; PlayForward then
	/// moves it to `to` and PlayReverse brings it back.
	/// </summary>
	static TweenPosition Tween(string name, GameObject parent, Vector3 from, Vector3 to)
	{
		TweenPosition tw = Kit.Add<TweenPosition>(name, parent);
		tw.from = from;
		tw.to = to;
		tw.transform.localPosition = from;
		return tw;
	}

	// A screen with no script of its own: a hidden object with its title.
	static GameObject Plain(GameObject ui, string name, string title)
	{
		GameObject go = Kit.Obj(name, ui, false);
		Kit.Label("title", go, title);
		return go;
	}

	static GameObject Page(GameObject parent, string name, string title)
	{
		GameObject go = Kit.Obj(name, parent);
		Kit.Label("title", go, title);
		return go;
	}

	static SaleUI Sale(GameObject ui, string name, MenuUIState state, string text)
	{
		SaleUI sale = Kit.Add<SaleUI>(name, ui, false);
		sale.state = state;
		Kit.Label("pack", sale.gameObject, text);
		return sale;
	}

	/// <summary>
	/// The outer tween runs from (0,80,0) to zero, but unlike Tween the root's position is left
	/// where it is. The inner bar runs from zero to (0,80,0), so playing the bar forward lifts it
	/// by 80.
	/// </summary>
	static UplineUI Upline(GameObject ui)
	{
		UplineUI up = Kit.Add<UplineUI>("uplineui", ui);
		up.parentanima = up.gameObject.AddComponent<TweenPosition>();
		up.parentanima.from = new Vector3(0, 80, 0);
		up.parentanima.to = Vector3.zero;
		up.anima = Tween("bar", up.gameObject, Vector3.zero, new Vector3(0, 80, 0));
		GameObject bar = up.anima.gameObject;
		up.coinlabel = Kit.Add<UILabel>("coinlabel", bar);
		up.gemlabel = Kit.Add<UILabel>("gemlabel", bar);
		up.energylabel = Kit.Add<UILabel>("energylabel", bar);
		up.homebtn = Button("homebtn", bar);
		// The store button field points at the child named "hangarbtn".
		up.storebtn = Button("hangarbtn", bar);
		return up;
	}

	/// <summary>
	/// Builds the main menu in four groups: the rank corner, the middle area (plane name, stars,
	/// page dots, arrows), the bottom line of buttons with their hint sprites, and the loose
	/// buttons plus a hidden sale block.
	/// </summary>
	static MainUI MainScreen(GameObject ui)
	{
		MainUI m = Kit.Add<MainUI>("mainui", ui);
		GameObject go = m.gameObject;

		GameObject rank = Kit.Obj("rank", go);
		m.junxianbtn = Button("junxianbtn", rank);
		m.currankflag = Sprite("currankflag", rank, "");
		m.currankname = Kit.Add<UILabel>("currankname", rank);

		m.midareaanima = Kit.Add<TweenAlpha>("midarea", go);
		m.midareawi = m.midareaanima.gameObject.AddComponent<UIWidget>();
		GameObject mid = m.midareaanima.gameObject;
		m.planenamelabel = Kit.Add<UILabel>("planenamelabel", mid);
		m.planelevellabel = Kit.Add<UILabel>("planelevellabel", mid);
		// The five stars and the ten page dots are separate arrays; selectpoint is one more
		// "dot_on" sprite among the dots, and only its transform is kept.
		m.forstars = Kit.Array<UISprite>(mid, "star", 5);
		GameObject dots = Kit.Obj("points", mid);
		m.points = new UISprite[10];
		for (int i = 0; i < 10; i++)
			m.points[i] = Sprite("point" + i, dots, "dot");
		m.selectpoint = Sprite("selectpoint", dots, "dot_on").transform;
		m.lastbtn = Button("lastbtn", mid);
		m.lastsp = Sprite("arrow", m.lastbtn.gameObject, "arrow_left");
		m.nextbtn = Button("nextbtn", mid);
		m.nextsp = Sprite("arrow", m.nextbtn.gameObject, "arrow_right");
		// These two buttons have no field; Cameras and Show reach them by the names "rotatearea"
		// and "viewarea", so renaming them breaks those lookups.
		Button("rotatearea", mid);
		Button("viewarea", mid);

		// The bottom line starts 120 below its resting place and moves up to zero when played
		// forward.
		m.downlineanima = Tween("downline", go, new Vector3(0, -120, 0), Vector3.zero);
		m.downlinetra = m.downlineanima.transform;
		GameObject down = m.downlineanima.gameObject;
		m.battlebtn = Button("battlebtn", down);
		m.challengebtn = Button("challengebtn", down);
		// Each hint sprite starts disabled, so hints stay hidden until turned on.
		m.challengehint = Sprite("hint", m.challengebtn.gameObject, "hint", false);
		m.storebtn = Button("storebtn", down);
		m.storehint = Sprite("hint", m.storebtn.gameObject, "hint", false);
		m.rewardbtn = Button("rewardbtn", down);
		m.rewardhint = Sprite("hint", m.rewardbtn.gameObject, "hint", false);
		m.boxbtn = Button("boxbtn", down);

		m.dailybtn = Button("dailybtn", go);
		m.dailyhint = Sprite("hint", m.dailybtn.gameObject, "hint", false);
		m.settingbtn = Button("settingbtn", go);
		m.moregamebtn = Button("moregamebtn", go);
		m.moregamehint = Sprite("hint", m.moregamebtn.gameObject, "hint", false);
		// The sale button and its timer sit under an inactive holder, so the whole block is hidden
		// until the holder is activated.
		m.saleobj = Kit.Obj("saleobj", go, false);
		m.salebtn = Button("salebtn", m.saleobj);
		m.saletimelabel = Kit.Add<UILabel>("saletimelabel", m.saleobj);
		return m;
	}

	static GarageUI Garage(GameObject ui)
	{
		GarageUI g = Kit.Add<GarageUI>("garageui", ui, false);
		GameObject go = g.gameObject;

		// The plane models: templates kept under a hidden holder, so a copy comes out shown.
		GameObject prefabs = Kit.Obj("planeprefabs", null, false);
		// The prefab and pose arrays both have ten slots, matching the ten plane items built
		// further down. Every pose starts at the origin, turned 150 degrees about Y.
		g.PlanePrefab = new GameObject[10];
		g.PlanePos = new PosRot[10];
		for (int i = 0; i < 10; i++)
		{
			g.PlanePrefab[i] = Kit.Obj("plane" + i, prefabs);
			// Fields are set directly on the array element, so each slot is written in place.
			g.PlanePos[i].pos = new Vector3(0, 0, 0);
			g.PlanePos[i].rot = new Vector3(0, 150, 0);
		}

		g.rankbtn = Button("rankbtn", go);
		g.currankflag = Sprite("currankflag", g.rankbtn.gameObject, "");
		g.currankname = Kit.Add<UILabel>("currankname", g.rankbtn.gameObject);

		g.leftAnima = Tween("left", go, Vector3.zero, new Vector3(-300, 0, 0));
		GameObject left = g.leftAnima.gameObject;
		g.planenamelabel = Kit.Add<UILabel>("planenamelabel", left);
		g.forstars = Kit.Array<UISprite>(left, "star", 5);
		g.scrollsp = new List<UISprite>();
		g.valuelabel = new List<UILabel>();
		// Each stat adds one label and one bar, so valuelabel[i] and scrollsp[i] share an index: 0
		// hp, 1 speed, 2 steer, 3 handling. Each bar starts empty (fillAmount 0).
		foreach (string n in new[] { "hp", "speed", "steer", "handling" })
		{
			g.valuelabel.Add(Kit.Add<UILabel>(n, left));
			UISprite bar = Sprite(n + "bar", left, "bar");
			bar.fillAmount = 0;
			g.scrollsp.Add(bar);
		}
		g.needrankbtn = Button("needrankbtn", left);
		g.needrankflag = Sprite("needrankflag", g.needrankbtn.gameObject, "");
		// Index 0 is the multiple-weapon flag and index 1 the lure flag.
		g.twoweaponflag = new UISprite[] { Sprite("multipleflag", left, "multiple"), Sprite("missflag", left, "lure") };

		// The left and right panels slide 300 out to their own sides when played forward.
		g.rightAnima = Tween("right", go, Vector3.zero, new Vector3(300, 0, 0));
		GameObject right = g.rightAnima.gameObject;
		g.weaponbtn = new UIEventListener[5];
		g.weaponflags = new UISprite[5];
		for (int i = 0; i < 5; i++)
		{
			g.weaponbtn[i] = Button("weapon" + i, right);
			// Each weapon flag sprite sits on the same object as its button, and its sprite name
			// carries the slot number.
			g.weaponflags[i] = g.weaponbtn[i].gameObject.AddComponent<UISprite>();
			g.weaponflags[i].spriteName = "weapon" + i;
		}

		g.showArea = Button("showarea", go);
		g.showAnima = Kit.Add<TweenAlpha>("showback", go);
		// The show-back layer starts at alpha 0, so it and its back button stay out of the listing
		// until its TweenAlpha plays forward.
		UIWidget back = g.showAnima.gameObject.AddComponent<UIWidget>();
		back.alpha = 0;
		g.backshowbtn = Button("backshowbtn", g.showAnima.gameObject);

		g.downlineAnima = Tween("downline", go, Vector3.zero, new Vector3(0, -200, 0));
		GameObject down = g.downlineAnima.gameObject;
		g.buywi = Kit.Add<UIWidget>("buy", down);
		g.buybtn = Button("buybtn", g.buywi.gameObject);
		g.buybtnflag = g.buybtn.gameObject.AddComponent<UISprite>();
		g.buyflag = Sprite("buyflag", g.buywi.gameObject, "");
		g.buynumlabel = Kit.Add<UILabel>("buynumlabel", g.buywi.gameObject);
		g.lockflag = Sprite("lockflag", g.buywi.gameObject, "JS_suo");
		g.piecebtn = Button("piecebtn", g.buywi.gameObject);
		g.upgradewi = Kit.Add<UIWidget>("upgrade", down);
		g.upgradebtn = Button("upgradebtn", g.upgradewi.gameObject);
		g.hotsalewi = Kit.Add<UIWidget>("hotsale", down);
		// The hot-sale block starts at alpha 0, while the buy and upgrade blocks start visible.
		g.hotsalewi.alpha = 0;
		g.hotsalebtn = Button("hotsalebtn", g.hotsalewi.gameObject);

		g.lastbtn = Button("lastbtn", down);
		g.lastwi = g.lastbtn.gameObject.AddComponent<UIWidget>();
		g.nextbtn = Button("nextbtn", down);
		g.nextwi = g.nextbtn.gameObject.AddComponent<UIWidget>();
		g.planescroll = Kit.Add<UIScrollBar>("planescroll", down);
		// Scroll changes call the garage's own ChangeScroll.
		g.planescroll.onChange = g.ChangeScroll;
		g.planescrollview = Kit.Add<UIScrollView>("planelist", down);
		GameObject list = g.planescrollview.gameObject;
		g.planebtn = new List<UIEventListener>();
		g.planelock = new List<UISprite>();
		g.hintflags = new UISprite[10];
		// Ten list items share an index with planebtn, planelock and hintflags; the lock and hint
		// sprites start disabled.
		for (int i = 0; i < 10; i++)
		{
			UIEventListener item = Button("item" + i, list);
			item.gameObject.AddComponent<UISprite>().spriteName = "plane" + i;
			g.planebtn.Add(item);
			g.planelock.Add(Sprite("lock", item.gameObject, "JS_suo", false));
			g.hintflags[i] = Sprite("hint", item.gameObject, "hint", false);
		}
		// One "select" sprite is shared by the whole list, and only its transform is kept.
		g.selecttra = Sprite("select", list, "select").transform;

		g.confirmwi = Kit.Add<UIWidget>("confirm", go);
		// The buy confirmation starts at alpha 0 and has an Animation on the same object.
		g.confirmwi.alpha = 0;
		g.confirmani = g.confirmwi.gameObject.AddComponent<Animation>();
		Kit.Label("title", g.confirmwi.gameObject, "Buy this plane?");
		g.spendflag = Sprite("spendflag", g.confirmwi.gameObject, "");
		g.spendnumlabel = Kit.Add<UILabel>("spendnumlabel", g.confirmwi.gameObject);
		g.okbtn = Button("okbtn", g.confirmwi.gameObject);
		g.closebtn = Button("closebtn", g.confirmwi.gameObject);
		return g;
	}

	/// <summary>
	/// The popup window carries an Animation, and the list's transform is kept as the parent for
	/// new rows. havelist starts empty.
	/// </summary>
	static GetPieceUI GetPiece(GameObject ui)
	{
		GetPieceUI p = Kit.Add<GetPieceUI>("getpieceui", ui, false);
		GameObject go = p.gameObject;
		p.scaleanima = Kit.Add<Animation>("window", go);
		GameObject win = p.scaleanima.gameObject;
		Kit.Label("title", win, "Where to get this part");
		p.pieceflag = Sprite("pieceflag", win, "");
		p.scroview = Kit.Add<UIScrollView>("list", win);
		p.parenttra = p.scroview.transform;
		p.scrobar = Kit.Add<UIScrollBar>("scrollbar", win);
		p.closebtn = Button("closebtn", win);
		p.havelist = new List<GotoItem>();

		// The row template lives outside the popup, whose opening shows all its children.
		GameObject templates = Kit.Obj("templates", null, false);
		// orgitem and tempgoto refer to the same row, one as its GameObject and one as its
		// GotoItem.
		GotoItem row = Kit.Add<GotoItem>("gotoitem", templates);
		row.namelabel = Kit.Add<UILabel>("namelabel", row.gameObject);
		row.lockflag = Sprite("lockflag", row.gameObject, "JS_suo");
		p.orgitem = row.gameObject;
		p.tempgoto = row;
		return p;
	}

	/// <summary>
	/// The quit dialog has an upper part holding the question with yes and no, and a lower part
	/// holding the more-games button. Both parts start active inside the hidden screen.
	/// </summary>
	static ExitUI Exit(GameObject ui)
	{
		ExitUI e = Kit.Add<ExitUI>("exitui", ui, false);
		e.uptra = Kit.Obj("up", e.gameObject).transform;
		Kit.Label("title", e.uptra.gameObject, "Do you want to quit?");
		e.yesbtn = Button("yesbtn", e.uptra.gameObject);
		e.nobtn = Button("nobtn", e.uptra.gameObject);
		e.downtra = Kit.Obj("down", e.gameObject).transform;
		e.moregamebtn = Button("moregamebtn", e.downtra.gameObject);
		return e;
	}

	// The cameras: the hangar's plane-view camera (JikuCamera), the main menu's view (ShowtimePoint, turned by
	// dragging the view area) and the touch orbit camera.
	static JikuCamera Cameras(MainUI main)
	{
		// postra is the camera object's own transform; m_trans is its child "arm", which also
		// carries the start Animation.
		JikuCamera jiku = Kit.Add<JikuCamera>("jikucamera");
		jiku.postra = jiku.transform;
		jiku.m_trans = Kit.Obj("arm", jiku.gameObject).transform;
		jiku.startanima = jiku.m_trans.gameObject.AddComponent<Animation>();

		// The main view camera starts 3 up and 12 back from the origin.
		ShowtimePoint view = Kit.Add<ShowtimePoint>("maincamera");
		view.transform.position = new Vector3(0, 3, -12);
		// The path lookup expects MainScreen's "midarea/viewarea" children; if a name changes,
		// Find returns null and GetComponent throws.
		view.rotateAreaBtn = main.transform.Find("midarea").Find("viewarea").GetComponent<UIEventListener>();
		view.setangleflag = true;

		CameraTouchOrbit orbit = Kit.Add<CameraTouchOrbit>("orbitcamera");
		// The orbit's X limit spans 30 either way.
		orbit.xMinLimit = -30;
		orbit.xMaxLimit = 30;
		orbit.isfirst = true;
		return jiku;
	}

	// The main menu's showcase: one model per plane, turned by dragging the rotate area (CamRotate).
	static void Show(MainUI main)
	{
		// The ten showcase models start inactive under "showplane", one for each of the ten garage
		// slots.
		ShowController show = Kit.Add<ShowController>("showplane");
		show.planes = new GameObject[10];
		for (int i = 0; i < 10; i++)
			show.planes[i] = Kit.Obj("show" + i, show.gameObject, false);
		CamRotate turn = show.gameObject.AddComponent<CamRotate>();
		// Same path lookup as in Cameras, here for the rotate area.
		turn.rotateAreaBtn = main.transform.Find("midarea").Find("rotatearea").GetComponent<UIEventListener>();
	}
}
