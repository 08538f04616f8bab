/*
 * Shows the free-for-all results screen and grants its rewards. enable activates it and calls
 * init_ui_info, which merges the AI fight records with the player's, sorts them and fills ten
 * score rows. rewardShow turns the player's place and the time played into exp, coins and
 * diamonds, grants them and possibly a piece, and starts the exp bar animation. Update then moves
 * curexp toward endexp each frame and redraws through expshow, which calls showrankui to raise the
 * rank UI once when the next level is reached.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class ResultUIFFA : MonoBehaviour {

	private GameObject pauseobj;
	public UIEventListener mainbtn;
	List<planefightinfo> allfightinfo;
	public List<UIfightinfo> rateinfo;
	public UISlider expslider;
	public UISprite currankflag;
	public UISprite nextrankflag;
	public UILabel exp_label;
	/// <summary>
	/// Animated exp total; a float so that small per-frame steps of rateexp add up before being
	/// truncated for display.
	/// </summary>
	float curexp;
	/// <summary>
	/// Exp per second of animation. rewardShow sets it to half the reward, so the bar fills in
	/// about two seconds.
	/// </summary>
	float rateexp;
	int endexp;
	bool exprunflag = false;
	public ChallengeData challdata;
	public UILabel explabel;
	public UILabel moneylabel;
	public GameObject[] rewardobj;
	public GameObject diamondobj;
    public UILabel diamondlabel;
	public GameObject pieceobj;
	public Piece_item pieceitem;
	/// <summary>
	/// The player's 0-based place in the sorted list. rewardShow uses it to index resultratio, so
	/// it must end up in 0..4.
	/// </summary>
	int ranknum;
	public UIWidget colliderwi;

	/// <summary>
	/// poprankui, firstlevel and temp_first let showrankui raise the rank UI at most once per
	/// instance; nothing here resets them.
	/// </summary>
	bool poprankui = false;
	int firstlevel;
	bool temp_first  = false;
    /// <summary>
    /// Amounts granted by the last rewardShow, after the floor of 1.
    /// </summary>
    public int coins;
    public int diamonds;

	// Use this for initialization
	void Start () {
		mainbtn.onClick = OnClickmainBtn;
	}
	
	// Update is called once per frame
	void Update () {
		// Runs only after rewardShow sets exprunflag. Time.deltaTime follows Time.timeScale, so
		// the fill stalls while time is scaled to zero. The last step snaps to endexp so the bar
		// never shows an overshoot; e.g. a reward of 50 gives rateexp 25, about two seconds.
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
        // The player's record carries planeindex -1, which is how the row loop below finds it.
        allfightinfo = AIPool.instance.GetFightInfo();
        allfightinfo.Add(plane_smothfollow.instance.GetPlayerFightinfo());
        sortinfo();
        ranknum = 4;	// below the ten rows shown: the last reward index
        // Rows past the number of records are blanked. Backgrounds alternate B then A and start
        // over at row 5, so each block of five begins with B; the player's row uses C instead.
        for (int i = 0; i < 10; ++i) {
            if (i < allfightinfo.Count) {
                if (allfightinfo[i].planeindex == -1) {
                    ranknum = i;
                    rateinfo[i].name.text = (i+1) + ". " + "You";
                    rateinfo[i].bg.spriteName = "JS_wenZiKuangC_TZ";
                } else {
                    // planeindex is used directly as an index into GlobalInf.ai_names.
                    rateinfo[i].name.text = (i+1) +". " + GlobalInf.ai_names[allfightinfo[i].planeindex];
                    if (i < 5) {
                        if (i % 2 == 0) {
                            rateinfo[i].bg.spriteName = "JS_wenZiKuangB_TZ";
                        } else {
                            rateinfo[i].bg.spriteName = "JS_wenZiKuangA_TZ";
                        }
                    } else {
                        if (i % 2 == 0) {
                            rateinfo[i].bg.spriteName = "JS_wenZiKuangA_TZ";
                        } else {
                            rateinfo[i].bg.spriteName = "JS_wenZiKuangB_TZ";
                        }
                    }
                }
                rateinfo[i].kill.text = "" + allfightinfo[i].selfinfo.killnum_plane;
                rateinfo[i].death.text = "" + allfightinfo[i].selfinfo.diednum;
            } else {
                rateinfo[i].name.text = "";
                rateinfo[i].kill.text = "";
                rateinfo[i].death.text = "";
                if (i < 5) {
                    if (i % 2 == 0) {
                        rateinfo[i].bg.spriteName = "JS_wenZiKuangB_TZ";
                    } else {
                        rateinfo[i].bg.spriteName = "JS_wenZiKuangA_TZ";
                    }
                } else {
                    if (i % 2 == 0) {
                        rateinfo[i].bg.spriteName = "JS_wenZiKuangA_TZ";
                    } else {
                        rateinfo[i].bg.spriteName = "JS_wenZiKuangB_TZ";
                    }
                }
            }
        }
        // rewardShow must come after the loop because it reads the ranknum set there.
        rewardShow();
        saveAchi();

        AdVedioCallBack.Instance.SetCallback(VideoCallBack_FFA);
    }

    /// <summary>
    /// Reads achievements and daily tasks before writing them: achievement 10 is added by 1,
    /// achievement 15 is saved with the player's contikill value, and daily task 2 is saved with 1.
    /// </summary>
    public void saveAchi() {
        GamePlayerprefs.instance.readachievement();
        GamePlayerprefs.instance.readdailytask();

        GamePlayerprefs.instance.savefightinfo();
        GamePlayerprefs.instance.additemachi(10,1);
        GamePlayerprefs.instance.saveitemachi(15,plane_smothfollow.instance.contikill);
        GamePlayerprefs.instance.savedailytask(2, 1);
    }

    public void rewardShow() {
        challdata =  DataController.instance.ffadata[GlobalInf.challenge_mode].challdata;
        // Places 6 to 10 get the same reward index as a player not found on the board.
        if (ranknum > 4) {
            ranknum = 4;
        }
        float ratio = DataController.instance.resultratio[ranknum];
        // Fraction of the 300-second match already played; TimeCal counts down from 300.
        // With TimeCal = 120 this is 0.6, so exp 100 at ratio 1.0 gives 60.
        float alivetime = (300f - TasksController.instance.freeforall.TimeCal) / 300f;
        // Each reward is truncated to int and then floored to 1 below, so even a very short match
        // pays 1 of each.
        int exptmp = (int)(challdata.exp * ratio * alivetime);
        int dimtmp = (int)(challdata.diamond * ratio * alivetime);
        int cointmp = (int)(challdata.money * ratio * alivetime);
        // Buckets the analytics event by seconds played: under 60 gives 1, under 180 gives 2,
        // otherwise 3. For example, TimeCal 200 gives 100 seconds, which is bucket 2.
        float alivesec = 300f - TasksController.instance.freeforall.TimeCal;
        if (alivesec < 60) {
            Platform.flurryEvent_challenge(4, GlobalInf.challenge_mode, 1);
        } else if (alivesec < 180) {
            Platform.flurryEvent_challenge(4, GlobalInf.challenge_mode, 2);
        } else {
            Platform.flurryEvent_challenge(4, GlobalInf.challenge_mode, 3);
        }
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

        // The stored total is read before add_exp below, so the bar animates from the pre-reward
        // value. If add_exp ran first, the animation would start at its end.
        curexp = GamePlayerprefs.instance.allexp;
        endexp = (int)curexp + exptmp;
        rateexp = exptmp/2.0f;
        // This first expshow also fixes firstlevel in showrankui at the pre-reward level.
        expshow((int)curexp);

        exprunflag = true;
        if(challdata.dropitem.dropid != -1)
        {
            // Random.Range over ints excludes its upper bound, giving 1..100, so gailv acts as a
            // percent chance. Only places 1 to 3 (ranknum 0 to 2) can receive the piece.
            if (Random.Range(1,101) <= challdata.dropitem.gailv && ranknum < 3) {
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
        Platform.flurryEvent_ffa(ranknum);
        coins = cointmp;
        diamonds = dimtmp;
    }
    public void sortinfo() {
        // Bubble sort by kills descending, with fewer deaths first when kills are equal. It swaps
        // only on strict order, so equal records keep their order. Each pass ends at the last swap
        // position because everything after it is already placed, and a pass with no swap leaves
        // pos at 0 and ends the loop. For example, (3 kills, 2 deaths) before (3, 1) is swapped.
        int i = allfightinfo.Count -1;
        while(i > 0) {
            int pos = 0;
            for (int j = 0; j < i; ++j) {
                if (allfightinfo[j].selfinfo.killnum_plane < allfightinfo[j+1].selfinfo.killnum_plane) {
                    pos = j;
                    planefightinfo tmpinfo = allfightinfo[j];
                    allfightinfo[j] = allfightinfo[j+1];
                    allfightinfo[j+1] = tmpinfo;
                } else if ((allfightinfo[j].selfinfo.killnum_plane == allfightinfo[j+1].selfinfo.killnum_plane) && (allfightinfo[j].selfinfo.diednum > allfightinfo[j+1].selfinfo.diednum)) {
                    pos = j;
                    planefightinfo tmpinfo = allfightinfo[j];
                    allfightinfo[j] = allfightinfo[j+1];
                    allfightinfo[j+1] = tmpinfo;
                }
            }
            i = pos;
        }
    }
    
    public void expshow(int expnum)
	{
		expdata data = GamePlayerprefs.instance.GetExp(expnum);
		// Level 19 and above is the top rank: a full bar and no next flag.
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
			// curexp and maxexp here are progress within the current level; e.g. 30 of 120 gives
			// 0.25.
			expslider.value = data.curexp*1f/data.maxexp;
			exp_label.text = "" + data.curexp + "/" + data.maxexp;
			// Rank sprite names take the form "level.name".
			currankflag.spriteName ="" + data.level + "." + data.name;
			nextrankflag.spriteName="" + (data.level+1) + "." + data.nextname;
			
			
			// Flag size follows the rank shown: ranks 15 and up use 56x48 and lower ones 40x44, so
			// at level 14 only the next flag (rank 15) is large.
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
		// Once the rank UI has been shown, later calls do nothing.
		if(poprankui)
		{
			return;
		}
		if(temp_first == false)
		{
			firstlevel = level;
			temp_first = true;
		}
		
		// This is an exact match, so only the step into firstlevel+1 raises the UI.
		if(level == firstlevel+1)
		{
			GameUIController.instance.enable_rankui();
			poprankui = true;
		}
	}
	
	public void OnClickmainBtn(GameObject btn)
	{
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
        // pauseobj is cached as this component's own GameObject on the first enable so that
        // disable can hide it.
        if(pauseobj == null)
        {
            pauseobj = gameObject;
        }
        NGUITools.SetActive(pauseobj,true);
		init_ui_info();

		AudioController.instance.play(AudioType.UI_gameover_suc);
		// colliderwi stays at full alpha for half a second until showad clears it and shows the
		// ads. Invoke counts scaled time.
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
        Adunion4Unity.Instance.HiddenVideoIcon();
        NGUITools.SetActive(pauseobj,false);
	}
}
