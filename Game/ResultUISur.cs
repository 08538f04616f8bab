/*
 * Shows the survival results screen and grants its rewards. enable activates it and calls
 * initinfo, which shows the reached and best wave. rewardShow then reads the current challenge
 * mode's per-wave reward lists at the last wave's index, grants exp, coins, diamonds and possibly
 * a piece, and saves the new best wave. rewardShow sets curexp, endexp and rateexp; Update steps
 * them each frame, and expshow redraws the bar and calls showrankui to raise the rank UI once.
 */
using UnityEngine;

public partial class ResultUISur : MonoBehaviour {

	private GameObject pauseobj;
	public UIEventListener mainbtn;
	public UILabel wavelabel;
	public UILabel bestlabel;
	public UISlider expslider;
	public UISprite currankflag;
	public UISprite nextrankflag;
	public UILabel exp_label;
	float curexp;
	float rateexp;
	int endexp;
	bool exprunflag = false;
	public SurData cursurdata;
	public UILabel explabel;
	public UILabel moneylabel;
	public GameObject[] rewardobj;
	public GameObject diamondobj;
	public UILabel diamondlabel;
	public GameObject pieceobj;
	public Piece_item pieceitem;
	public UIWidget colliderwi;
	/// <summary>
	/// Index into the SurData reward lists. curwave is clamped at 0 here, so a negative wave reads
	/// entry 0.
	/// </summary>
	int finishwave;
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
		if (exprunflag) {
			if(curexp < endexp)
			{
				// Advances at rateexp per second of scaled time and snaps to endexp on the last
				// step.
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

	public void initinfo()
	{
		if(TasksController.instance.curwave < 0)
		{
			finishwave = 0;
		}
		else
		{
			finishwave = TasksController.instance.curwave;
		}

		// Shows curwave+1 without clamping, so a curwave of -1 displays 0.
		wavelabel.text ="" + (TasksController.instance.curwave+1);
		// This is read before rewardShow stores the new best, so the label shows the previous
		// best.
		bestlabel.text ="" + GamePlayerprefs.instance.readsurbestwave(GlobalInf.challenge_mode);
			
		
		

		// The success sound plays only past wave index 3, which means a displayed wave of 5 or
		// more.
		if(finishwave > 3)
		{
			AudioController.instance.play(AudioType.UI_gameover_suc);
		}

		rewardShow();
		saveAchi();
        AdVedioCallBack.Instance.SetCallback(VideoCallBack_Sur);
	}

	public void saveAchi() {
		GamePlayerprefs.instance.readachievement();
		GamePlayerprefs.instance.readdailytask();

		GamePlayerprefs.instance.savefightinfo();
		GamePlayerprefs.instance.additemachi(10,1);

		// Modes 0, 1 and 2 save achievements 11, 12 and 13 with the displayed wave number; any
		// other mode saves none of them.
		switch (GlobalInf.challenge_mode)
		{
		case 0:
			GamePlayerprefs.instance.saveitemachi(11,TasksController.instance.curwave+1);
			break;
		case 1:
			GamePlayerprefs.instance.saveitemachi(12,TasksController.instance.curwave+1);
			break;
		case 2:
			GamePlayerprefs.instance.saveitemachi(13,TasksController.instance.curwave+1);
			break;
		}
		GamePlayerprefs.instance.savedailytask(2, 1);
	}

	public void rewardShow()
	{
		cursurdata = DataController.instance.surdata[GlobalInf.challenge_mode];

		// Uses the same analytics time buckets as the other result screens (under 60, under 180,
		// otherwise), with event type 1.
		float alivesec = 300f - TasksController.instance.survivalchallenge.TimeCal;
		if (alivesec < 60) {
			Platform.flurryEvent_challenge(1, GlobalInf.challenge_mode, 1);
		} else if (alivesec < 180) {
			Platform.flurryEvent_challenge(1, GlobalInf.challenge_mode, 2);
		} else {
			Platform.flurryEvent_challenge(1, GlobalInf.challenge_mode, 3);
		}

		// allexp is read before add_exp below, so the bar animates from the old total to total
		// plus this wave's exp in about two seconds.
		curexp = GamePlayerprefs.instance.allexp;
		endexp = (int)curexp + cursurdata.explist[finishwave];
		rateexp = cursurdata.explist[finishwave]/2.0f;
		expshow((int)curexp);
		
		exprunflag = true;
		// Only diamonds get a floor of 1, and it is written into the list entry itself. Exp and
		// money are shown and granted as listed.
		if(cursurdata.gemlist[finishwave] <= 0)
		{
			cursurdata.gemlist[finishwave] = 1;
		}
		
		explabel.text =""+cursurdata.explist[finishwave];
		moneylabel.text =""+cursurdata.moneylist[finishwave];
		diamondlabel.text =""+cursurdata.gemlist[finishwave];
		if(cursurdata.piecelist[finishwave] != -1)
		{
			// Rolls 1..100 against gailvlist as a percent chance. Unlike the free-for-all screen,
			// there is no rank condition.
			if (Random.Range(1,101) <= cursurdata.gailvlist[finishwave]) {
				GamePlayerprefs.instance.readpiece();
				PieceData tmppiece = DataController.instance.Getpiece(cursurdata.piecelist[finishwave]);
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
		GamePlayerprefs.instance.add_exp(cursurdata.explist[finishwave]);
		int tmpmoney = cursurdata.moneylist[finishwave];
		GamePlayerprefs.instance.add_money(tmpmoney);
		
		GamePlayerprefs.instance.add_diamond(cursurdata.gemlist[finishwave]);
		
		// The best wave is stored as curwave+1, the same number shown in wavelabel.
		GamePlayerprefs.instance.setsurbestwave(GlobalInf.challenge_mode,TasksController.instance.curwave+1);
		Platform.flurryEvent_sur(TasksController.instance.curwave+1);
        coins = tmpmoney;
        diamonds = cursurdata.gemlist[finishwave];
	}
	
	public void expshow(int expnum)
	{
		expdata data = GamePlayerprefs.instance.GetExp(expnum);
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
		Platform.HideFeatureView();
		MenuUIController.beginshow = BeginShow.main;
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
		initinfo();
		// No sound plays here; initinfo plays it depending on the wave reached.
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
