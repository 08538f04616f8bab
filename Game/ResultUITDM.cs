/*
 * Shows the team deathmatch results screen. init_ui_info takes the enemy and friendly fight
 * records, adds the player to the friendly side, sorts both lists and fills five rows per team.
 * Each team score is the sum of the kills in those five rows, and the scores decide win or loss.
 * rewardShow uses that result to choose between the win and loss rewards, scaled by the player's
 * place in the team and the time played. Update, expshow and showrankui drive the exp bar
 * animation and the one-time rank UI.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class ResultUITDM : MonoBehaviour {
	
	private GameObject pauseobj;
	public UIEventListener mainbtn;
	/// <summary>
	/// Filled by init_ui_info and sorted in place by sortinfo.
	/// </summary>
	private List<planefightinfo> enemyfightinfo;
	private List<planefightinfo> frifightinfo;
	public List<UIfightinfo> infoLabelsFri;
	public List<UIfightinfo> infoLabelsAI;

	public UILabel friScore;
	public UILabel aiScore;
	public GameObject titlename;
	public UILabel falsename;
	public UISlider expslider;
	public UISprite currankflag;
	public UISprite nextrankflag;
	public UILabel exp_label;
	float curexp;
	float rateexp;
	int endexp;
	bool exprunflag = false;
	public ChallengeData challdata;
	public UILabel explabel;
	public UILabel moneylabel;
	public GameObject diamondobj;
	public UILabel diamondlabel;
	public GameObject[] rewardobj;
	public GameObject pieceobj;
	public Piece_item pieceitem;
	/// <summary>
	/// Set by init_ui_info and read by rewardShow to choose between win and loss rewards.
	/// </summary>
	bool iswin;
	/// <summary>
	/// The player's 0-based place among the friendly planes. It indexes resultratio without
	/// clamping, so it must stay in 0..4.
	/// </summary>
	int ranknum;

	public UIWidget colliderwi;
	
	bool poprankui = false;
	int firstlevel;
	bool temp_first  = false;
    public int diamonds;
    public int coins;
	// Use this for initialization
	void Start () {
		mainbtn.onClick = OnClickmainBtn;
	}
	
	// Update is called once per frame
	void Update () {
		// Steps curexp toward endexp at rateexp per second and snaps to endexp at the end.
		// rewardShow sets exprunflag on both a win and a loss.
		if (exprunflag) {
			if(curexp < endexp)
			{
				curexp += Time.deltaTime * rateexp;
			}
			else
			{
				curexp = endexp;
				exprunflag = false;
			}
			expshow((int)curexp);
		}
	}
	
	public void init_ui_info() {
		enemyfightinfo = AIPool.instance.GetFightInfo();
		frifightinfo = FriendPool.instance.GetFightInfo();

		// The player's record has planeindex -1 and is ranked only within the friendly team.
		frifightinfo.Add(plane_smothfollow.instance.GetPlayerFightinfo());

		sortinfo();
		ranknum = 4;
		int enemykillnum = 0;
		int frikillnum = 0;
		// Only five rows per side are filled, and both score sums are taken inside this loop, so
		// members past the fifth add no kills.
		for (int i = 0; i < 5; ++i) {
			
			if (i < enemyfightinfo.Count) {
				enemykillnum += enemyfightinfo[i].selfinfo.killnum_plane;
				// Enemy row backgrounds are never set here; only the friendly rows get sprites.
				infoLabelsAI[i].name.text = (i+1) + ". " + GlobalInf.ai_names[enemyfightinfo[i].planeindex];
				infoLabelsAI[i].kill.text = "" + enemyfightinfo[i].selfinfo.killnum_plane;
				infoLabelsAI[i].death.text = "" + enemyfightinfo[i].selfinfo.diednum;
			} else {
				infoLabelsAI[i].name.text = "";
				infoLabelsAI[i].kill.text = "";
				infoLabelsAI[i].death.text = "";
			}

			// ranknum is the player's place within the friendly team only. It stays 4, the last
			// reward index, if the player is not in the top five.
			if (i < frifightinfo.Count) {
				frikillnum += frifightinfo[i].selfinfo.killnum_plane;
				if (frifightinfo[i].planeindex == -1) {
					ranknum = i;
					infoLabelsFri[i].name.text = (i + 1) + ". " + "You";
					infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangC_TZ";
				} else {
					infoLabelsFri[i].name.text = (i+1) + ". " + GlobalInf.fri_names[frifightinfo[i].planeindex];
					// Friendly backgrounds alternate B then A from the top, and the player's row
					// uses C.
					if (i % 2 == 0) {
						infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangB_TZ";
					} else {
						infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangA_TZ";
					}
				}
				infoLabelsFri[i].kill.text = "" + frifightinfo[i].selfinfo.killnum_plane;
				infoLabelsFri[i].death.text = "" + frifightinfo[i].selfinfo.diednum;
			} else {

				infoLabelsFri[i].name.text = "";
				infoLabelsFri[i].kill.text = "";
				infoLabelsFri[i].death.text = "";
				if (i % 2 == 0) {
					infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangB_TZ";
				} else {
					infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangA_TZ";
				}
			}
		}

		aiScore.text = "Score:" + enemykillnum;
		friScore.text = "Score:" + frikillnum;

		// A tie counts as a win unless it is 0-0: e.g. 3-3 wins and 0-0 loses. Analytics results 4
		// and 5 record the win and the loss.
		if (enemykillnum <= frikillnum && frikillnum != 0) {
			falsename.enabled = false;
			NGUITools.SetActive(titlename,true);
			iswin = true;
			Platform.flurryEvent_challenge(2, GlobalInf.challenge_mode, 4);
			AudioController.instance.play(AudioType.UI_gameover_suc);
		} else {
			falsename.enabled = true;
			NGUITools.SetActive(titlename,false);
			iswin = false;
			Platform.flurryEvent_challenge(2, GlobalInf.challenge_mode, 5);
		}
		// rewardShow must come after iswin and ranknum are set above.
		rewardShow();
		saveAchi();
        AdVedioCallBack.Instance.SetCallback(VideoCallBack_TDM);
	}

	public void saveAchi() {
		GamePlayerprefs.instance.readachievement();
		GamePlayerprefs.instance.readdailytask();
		GamePlayerprefs.instance.savefightinfo();
		GamePlayerprefs.instance.additemachi(10,1);
		// Achievement 14 receives the player's plane kills.
		GamePlayerprefs.instance.additemachi(14,plane_smothfollow.instance.fightinfo.killnum_plane);
		GamePlayerprefs.instance.savedailytask(2, 1);
	}

	public void rewardShow() {
		challdata =  DataController.instance.tdmdata[GlobalInf.challenge_mode].challdata;
		float ratio = DataController.instance.resultratio[ranknum];

		// Fraction of the 300 seconds used; e.g. TimeCal 150 gives 0.5.
		float alivetime = (300f - TasksController.instance.teamdeathmatch.TimeCal) / 300f;

		float alivesec = 300f - TasksController.instance.teamdeathmatch.TimeCal;
		if (alivesec < 60) {
			Platform.flurryEvent_challenge(2, GlobalInf.challenge_mode, 1);
		} else if (alivesec < 180) {
			Platform.flurryEvent_challenge(2, GlobalInf.challenge_mode, 2);
		} else {
			Platform.flurryEvent_challenge(2, GlobalInf.challenge_mode, 3);
		}
		// On a win, exp, diamonds and money are scaled by ratio and time and each floored to 1,
		// and a piece may drop at gailv percent with no rank condition.
		if (iswin) {
			int exptmp = (int)(challdata.exp * ratio * alivetime);
			int dimtmp = (int)(challdata.diamond * ratio * alivetime);
			int cointmp = (int)(challdata.money * ratio * alivetime);
			curexp = GamePlayerprefs.instance.allexp;
			// endexp and rateexp recompute the scaled exp before the floor below, and the bar
			// takes about two seconds. allexp is read before add_exp, so the animation starts from
			// the old total.
			endexp = (int)curexp + (int)(challdata.exp * ratio * alivetime);
			rateexp = (int)(challdata.exp * ratio * alivetime)/2.0f;
			expshow((int)curexp);

			exprunflag = true;
			if (exptmp <= 0) {
				exptmp = 1;
			}
			if (cointmp <= 0) {
				cointmp = 1;
			}
			if (dimtmp <= 0) {
				dimtmp = 1;
			}
			explabel.text ="" + exptmp;
			moneylabel.text ="" + cointmp;
			diamondlabel.text = "" + dimtmp;
			if(challdata.dropitem.dropid != -1)
			{
				if (Random.Range(1,101) <= challdata.dropitem.gailv) {
					GamePlayerprefs.instance.readpiece();
					PieceData tmppiece = DataController.instance.Getpiece(challdata.dropitem.dropid);
					pieceitem.enable(tmppiece,1);
					GamePlayerprefs.instance.addpiece(tmppiece.id,1);
				} else {
					NGUITools.SetActive(pieceobj,false);
				}
				
			}
			else
			{
				NGUITools.SetActive(pieceobj,false);
			}
			GamePlayerprefs.instance.add_exp(exptmp);
			GamePlayerprefs.instance.add_money(cointmp);
			GamePlayerprefs.instance.add_diamond(dimtmp);
            diamonds = dimtmp;
            coins = cointmp;
		}
		else
		{
			// On a loss, only falseexp and falsemoney are granted, each floored to 1. The diamond
			// and piece rows are hidden, no diamonds are granted, and the diamonds field keeps its
			// earlier value.
			int exptmp = (int)(challdata.falseexp * ratio * alivetime);
			int cointmp = (int)(challdata.falsemoney * ratio * alivetime);
			curexp = GamePlayerprefs.instance.allexp;
			endexp = (int)curexp + (int)(challdata.falseexp * ratio * alivetime);
			rateexp = (int)(challdata.falseexp * ratio * alivetime)/2.0f;
			expshow((int)curexp);
			
			exprunflag = true;
			if (exptmp <= 0) {
				exptmp = 1;
			}
			if (cointmp <= 0) {
				cointmp = 1;
			}
			explabel.text ="" + exptmp;
			moneylabel.text ="" + cointmp;

			NGUITools.SetActive(diamondobj,false);
			NGUITools.SetActive(pieceobj,false);
			GamePlayerprefs.instance.add_exp(exptmp);
			GamePlayerprefs.instance.add_money(cointmp);
            coins = cointmp;
		}
	}
	
	public void sortinfo() {
		// Bubble sort by kills descending, with fewer deaths first when kills are equal. Each pass
		// ends at the last swap position, and a pass with no swap ends the loop.
		int i = enemyfightinfo.Count -1;
		while(i > 0) {
			int pos = 0;
			for (int j = 0; j < i; ++j) {
				if (enemyfightinfo[j].selfinfo.killnum_plane < enemyfightinfo[j+1].selfinfo.killnum_plane) {
					pos = j;
					planefightinfo tmpinfo = enemyfightinfo[j];
					enemyfightinfo[j] = enemyfightinfo[j+1];
					enemyfightinfo[j+1] = tmpinfo;
				} else if ((enemyfightinfo[j].selfinfo.killnum_plane == enemyfightinfo[j+1].selfinfo.killnum_plane) && (enemyfightinfo[j].selfinfo.diednum > enemyfightinfo[j+1].selfinfo.diednum)) {
					pos = j;
					planefightinfo tmpinfo = enemyfightinfo[j];
					enemyfightinfo[j] = enemyfightinfo[j+1];
					enemyfightinfo[j+1] = tmpinfo;
				}
			}
			i = pos;
		}

		// The friendly list is sorted on its own with the player in it, so ranknum is a place
		// inside the team.
		int k = frifightinfo.Count -1;
		while(k > 0) {
			int pos = 0;
			for (int j = 0; j < k; ++j) {
				if (frifightinfo[j].selfinfo.killnum_plane < frifightinfo[j+1].selfinfo.killnum_plane) {
					pos = j;
					planefightinfo tmpinfo = frifightinfo[j];
					frifightinfo[j] = frifightinfo[j+1];
					frifightinfo[j+1] = tmpinfo;
				} else if ((frifightinfo[j].selfinfo.killnum_plane == frifightinfo[j+1].selfinfo.killnum_plane) && (frifightinfo[j].selfinfo.diednum > frifightinfo[j+1].selfinfo.diednum)) {
					pos = j;
					planefightinfo tmpinfo = frifightinfo[j];
					frifightinfo[j] = frifightinfo[j+1];
					frifightinfo[j+1] = tmpinfo;
				}
			}
			k = pos;
		}
	}
	
	public void expshow(int expnum)
	{
		expdata data = GamePlayerprefs.instance.GetExp(expnum);
		// Level 19 and above is the top rank: a full bar with the next flag hidden.
		if(data.level >= 19)
		{
			expslider.value = 1;
			exp_label.text = "";
			currankflag.spriteName = 19 + "." + data.name;
			nextrankflag.enabled = false;
			currankflag.SetDimensions(56,48);
			nextrankflag.SetDimensions(56,48);
			
		}
		else
		{
			expslider.value = data.curexp*1f/data.maxexp;
			exp_label.text = "" + data.curexp + "/" + data.maxexp;
			currankflag.spriteName ="" + data.level + "." + data.name;
			nextrankflag.spriteName="" + (data.level+1) + "." + data.nextname;
			
			
			// Flags are 56x48 for ranks 15 and up and 40x44 below, so at level 14 only the next
			// flag is large.
			if(data.level >= 15)
			{
				currankflag.SetDimensions(56,48);
				nextrankflag.SetDimensions(56,48);
			}
			else if(data.level < 14)
			{
				currankflag.SetDimensions(40,44);
				nextrankflag.SetDimensions(40,44);
			}
			if(data.level == 14)
			{
				currankflag.SetDimensions(40,44);
				nextrankflag.SetDimensions(56,48);
			}
		}
		showrankui (data.level);
	}
	
	public void showrankui(int level)
	{
		// Raises the rank UI once, when the level first reaches one above the first level seen.
		if(poprankui)
		{
			return;
		}
		if(temp_first == false)
		{
			firstlevel = level;
			temp_first = true;
		}
		
		if(level == firstlevel+1)
		{
			GameUIController.instance.enable_rankui();
			poprankui = true;
		}
	}
	
	public void OnClickmainBtn(GameObject btn)
	{
		// This screen hides the video icon in the main button handler; disable below only
		// deactivates the object.
		Adunion4Unity.Instance.HiddenVideoIcon();
		Platform.HideFeatureView();
		MenuUIController.beginshow = BeginShow.main;
		// Time.timeScale persists across scene loads, so it is reset to 1 before scene 1 loads.
		Time.timeScale = 1.0f;
		Application.LoadLevel(1);
		MidLoading.loadlevel = 0;
	}

	public void enable()
	{
        Adunion4Unity.Instance.ShowVideoIcon();
        if(pauseobj == null)
        {
            pauseobj = gameObject;
        }
        NGUITools.SetActive(pauseobj,true);
		init_ui_info();
		// colliderwi stays at full alpha until showad clears it after 0.5 seconds of scaled time.
		colliderwi.alpha = 1.0f;
		Invoke("showad",0.5f);
	}
	
	public void showad()
	{
		colliderwi.alpha = 0.0f;
		Platform.ShowFeatureView();
		Platform.ShowFullScreenSmall();
	}
	
	public void disable()
	{
        NGUITools.SetActive(pauseobj,false);
	}
}
