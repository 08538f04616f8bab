/*
 * Builds the game scene in code: scene controllers first, then a GameUIController whose fields get
 * each result screen from a helper, then the world, whose flight HUD becomes mainui. Each helper
 * adds a screen object under GameUI, fills the fields its screen reads and returns the component;
 * Piece builds a part item inside a slot object that it hands back through out.
 */
using UnityEngine;

// The game scene (level 2): its screens and flow (loading, intro, the result screens and popups, the
// game's controllers), then the world (the player's plane, cameras, HUD gauges, pools) from WorldScene.
public static class GameScene
{
	public static void Build()
	{
		// The scene's controllers go on their own objects before any UI is built.
		Kit.Add<gamebackctl>("gamebackctl");
		Kit.Add<GamePlayerprefs>("GamePlayerprefs");
		Kit.Add<DataController>("DataController");
		Kit.Add<TasksController>("TasksController");
		Kit.Audio();
		// Added only when none exists, so one already alive is not duplicated.
		if (AdVedioCallBack.Instance == null)
			Kit.Add<AdVedioCallBack>("AdVedioCallBack");

		GameObject ui = Kit.Obj("GameUI");
		GameUIController gc = ui.AddComponent<GameUIController>();
		gc.loadui = Loading(ui);
		gc.interui = Kit.Obj("interui", ui, false);
		Kit.Label("intro", gc.interui, "Drag the joystick to fly, your guns fire at the enemy in your sight. Tap to start.");
		gc.levelwinui = Win(ui);
		gc.levelloseui = Lose(ui);
		gc.ffaui = Ffa(ui);
		gc.tdmui = Tdm(ui);
		gc.surui = Sur(ui);
		// The rank and part-detail popups need no extra fields here.
		gc.rankui = Kit.Add<ShowRankUI>("rankui", ui, false);
		gc.pieceui = Kit.Add<ShowPieceUI>("pieceui", ui, false);

		// Must run before the Find below, which looks up an object this builds.
		WorldScene.Build();
		// The world's flight HUD is the HUD root: shown when the loading ends, hidden at the result.
		gc.mainui = GameObject.Find("flighthud");
		gc.mainui.active = false;
	}

	static GameLoad Loading(GameObject ui)
	{
		GameLoad load = Kit.Add<GameLoad>("loadui", ui, false);
		load.bgsp = Kit.Add<UISprite>("bgsp", load.gameObject);
		// A width of 600 matches the -300 to 300 span set below.
		load.bgsp.SetDimensions(600, 20);
		load.lightsp = Kit.Add<UISprite>("lightsp", load.gameObject);
		load.lightsp.spriteName = "light";
		load.lightsp.enabled = false;
		load.startx = -300;
		load.endx = 300;
		load.speed = 600;
		return load;
	}

	// A part item inside its own slot object, which the screen hides when nothing drops.
	static Piece_item Piece(GameObject parent, string slot, string item, out GameObject slotobj)
	{
		slotobj = Kit.Obj(slot, parent);
		return Kit.Add<Piece_item>(item, slotobj);
	}

	static ResultUI_level_win Win(GameObject ui)
	{
		ResultUI_level_win win = Kit.Add<ResultUI_level_win>("levelwinui", ui, false);
		GameObject go = win.gameObject;
		Kit.Label("title", go, "Mission Complete");
		// Three labels, three empty stars and three filled stars, one of each per task star.
		win.taskstarlabel = Kit.Array<UILabel>(go, "taskstarlabel", 3);
		win.starflag = Kit.Array<UISprite>(go, "starflag", 3);
		win.upstarflag = Kit.Array<UISprite>(go, "upstarflag", 3);
		for (int i = 0; i < 3; i++)
		{
			win.starflag[i].spriteName = "star_task";
			win.upstarflag[i].spriteName = "star";
			// Only the empty task stars show at first.
			win.upstarflag[i].enabled = false;
		}
		win.fixobj = new Transform[2];
		win.getobj = new GameObject[2];
		win.getpiece = new Piece_item[2];
		// Two drop slots, getobj0 and getobj1, each with its item.
		for (int i = 0; i < 2; i++)
			win.getpiece[i] = Piece(go, "getobj" + i, "getpiece" + i, out win.getobj[i]);
		// The rate prompt stays hidden until the screen asks for it.
		win.ratewi = Kit.Add<UIWidget>("ratewi", go);
		// Alpha 0 hides the prompt while its object stays in the hierarchy.
		win.ratewi.alpha = 0;
		Kit.Label("ratetext", win.ratewi.gameObject, "Enjoying the game? Rate us!");
		win.rateyesbtn = Kit.Add<UIEventListener>("rateyesbtn", win.ratewi.gameObject);
		win.rateclosebtn = Kit.Add<UIEventListener>("rateclosebtn", win.ratewi.gameObject);
		return win;
	}

	static ResultUI_level_lose Lose(GameObject ui)
	{
		ResultUI_level_lose lose = Kit.Add<ResultUI_level_lose>("levelloseui", ui, false);
		Kit.Label("title", lose.gameObject, "Mission Failed");
		// The upgrade guide stays hidden until the first game is lost.
		lose.guidepanel = Kit.Add<UIPanel>("guidepanel", lose.gameObject);
		lose.guidepanel.alpha = 0;
		// parentwi is an empty object under the guide panel.
		lose.parentwi = Kit.Obj("parentwi", lose.guidepanel.gameObject).transform;
		return lose;
	}

	static ResultUIFFA Ffa(GameObject ui)
	{
		ResultUIFFA ffa = Kit.Add<ResultUIFFA>("ffaui", ui, false);
		Kit.Label("title", ffa.gameObject, "Free For All");
		// Ten ranking rows for free-for-all.
		ffa.rateinfo = Kit.List<UIfightinfo>(ffa.gameObject, "rateinfo", 10);
		ffa.pieceitem = Piece(ffa.gameObject, "pieceobj", "pieceitem", out ffa.pieceobj);
		ffa.diamondobj = Kit.Obj("diamondobj", ffa.gameObject);
		ffa.diamondlabel = Kit.Add<UILabel>("diamondlabel", ffa.diamondobj);
		return ffa;
	}

	static ResultUITDM Tdm(GameObject ui)
	{
		ResultUITDM tdm = Kit.Add<ResultUITDM>("tdmui", ui, false);
		// Five rows each for friends and for AI.
		tdm.infoLabelsFri = Kit.List<UIfightinfo>(tdm.gameObject, "infoLabelsFri", 5);
		tdm.infoLabelsAI = Kit.List<UIfightinfo>(tdm.gameObject, "infoLabelsAI", 5);
		tdm.titlename = Kit.Obj("titlename", tdm.gameObject);
		// Victory sits under titlename and Defeat is its own label, so either can be shown alone.
		Kit.Label("wintext", tdm.titlename, "Victory");
		tdm.falsename = Kit.Label("falsename", tdm.gameObject, "Defeat");
		tdm.pieceitem = Piece(tdm.gameObject, "pieceobj", "pieceitem", out tdm.pieceobj);
		tdm.diamondobj = Kit.Obj("diamondobj", tdm.gameObject);
		tdm.diamondlabel = Kit.Add<UILabel>("diamondlabel", tdm.diamondobj);
		return tdm;
	}

	static ResultUISur Sur(GameObject ui)
	{
		ResultUISur sur = Kit.Add<ResultUISur>("surui", ui, false);
		Kit.Label("title", sur.gameObject, "Survival");
		// Same part slot and diamond display as the other challenge screens.
		sur.pieceitem = Piece(sur.gameObject, "pieceobj", "pieceitem", out sur.pieceobj);
		sur.diamondobj = Kit.Obj("diamondobj", sur.gameObject);
		sur.diamondlabel = Kit.Add<UILabel>("diamondlabel", sur.diamondobj);
		return sur;
	}
}
