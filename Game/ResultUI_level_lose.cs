/*
 * Shows the defeat screen: it grants a reduced share of the level's experience and gold, animates
 * the experience bar toward the new total and offers main menu, retry and garage buttons. enable
 * stores the guide flag and calls initinfo, which sets the animation's start, target and speed.
 * Update then advances the animation each frame through expshow. expshow redraws the bar and
 * badges and passes the level to showrankui, which opens the rank-up popup at most once.
 */
using UnityEngine;

public class ResultUI_level_lose : MonoBehaviour {
	
	private GameObject resultobj;
	
	public UIEventListener mainbtn;
	public UIEventListener retrybtn;
	public UIEventListener strongbtn;
	
	public UILabel explabel;
	public UILabel moneylabel;
	public UILabel energylabel;
	
	GameLevel curgamelevel_info;
	
	public UISlider expslider;
	public UISprite currankflag;
	public UISprite nextrankflag;
	public UILabel exp_label;
	/// <summary>
	/// curexp is the total being shown, endexp its target and rateexp the gain per second; Update
	/// animates only while exprunflag is set.
	/// </summary>
	private float curexp;
	private float rateexp;
	private int endexp;
	private bool exprunflag;
	
	public UIPanel guidepanel;
	
	public Transform fingerflag;
	public Transform parentwi;
	
	public UIWidget colliderwi;

	// Use this for initialization
	void Start () {
		mainbtn.onClick = OnClickMainBtn;
		retrybtn.onClick = OnClickretryBtn;
		strongbtn.onClick = OnClickstrongBtn;
	}
	
	private bool isshowguide;
	
	public void showguideUI(){
		guidepanel.alpha = 1;
		strongbtn.transform.parent = parentwi;
		fingerflag.transform.parent = strongbtn.transform;
		fingerflag.transform.localPosition = new Vector3(24,-32,0);
	}
	
	public void initinfo(){
		
		curgamelevel_info = TasksController.instance.curgamelevel;
				
		int tasknum = TasksController.instance.GetTasknum();
		// The share depends on the task count: 1 gives 30%, 2 gives 60%, and 3 or any other count
		// gives 80%. With success_exp 100 and two tasks, 60 is shown and granted.
		float rate = 0.8f;
		switch(tasknum){
		case 1:
			rate = 0.3f;
			break;
		case 2:
			rate = 0.6f;
			break;
		case 3:
			rate = 0.8f;
			break;
		default:
			break;
		}
		
		explabel.text = string.Empty + ((int)(curgamelevel_info.success_exp*rate));
		moneylabel.text = string.Empty + ((int)(curgamelevel_info.success_gold*rate));
		
		// This is read before add_exp, so the bar starts at the old total. rateexp is half the
		// reward per second, so the fill lasts about two seconds: a reward of 60 moves at 30 per
		// second.
		curexp = GamePlayerprefs.instance.allexp;
		endexp = (int)curexp + ((int)(curgamelevel_info.success_exp*rate));
		rateexp = (int)(curgamelevel_info.success_exp*rate)/2f;
		
		expshow((int)curexp);
		exprunflag = true;
		
		energylabel.text = string.Empty + curgamelevel_info.energy;
		
		GamePlayerprefs.instance.add_exp( (int)(curgamelevel_info.success_exp*rate) );
		GamePlayerprefs.instance.add_money((int)(curgamelevel_info.success_gold*rate));
		
		saveAchi();
		
	}
	
	public void saveAchi(){
		GamePlayerprefs.instance.readachievement();
		GamePlayerprefs.instance.readdailytask();
		GamePlayerprefs.instance.savefightinfo();
	}
	

	
	void Update () {
		if(exprunflag){
			if(curexp<endexp){
				curexp+=Time.deltaTime*rateexp;
			}else{
				curexp = endexp;
				exprunflag = false;
			}
			
			expshow((int)curexp);
		}
	}
	
	public void enable(bool showguide){
		
		// Set before initinfo, because initinfo already calls showrankui, and that method checks
		// this flag to keep the rank popup off while the guide is shown.
		isshowguide = showguide;
		
		if(resultobj==null){
			resultobj = gameObject;
		}
		NGUITools.SetActive(resultobj,true);

		
		initinfo();
		AudioController.instance.play(AudioType.UI_gameover_fail);
		
		if(showguide){
			colliderwi.alpha = 0;
			showguideUI();
			GamePlayerprefs.instance.set_popsaleflag();
		}else{
			colliderwi.alpha = 1;
			// Without the guide, colliderwi stays visible for half a second until showAD hides it
			// and shows the ads.
			Invoke("showAD",0.5f);
		}
	}
	
	public void showAD(){
		colliderwi.alpha = 0;
		Platform.ShowFeatureView();
		Platform.ShowFullScreenSmall();
	}
	
	
	public void expshow(int expnum){
		
		expdata tempexp = GamePlayerprefs.instance.GetExp(expnum);
		
		// Level 19 or more is the top rank: full bar, no counter and no next badge. Otherwise
		// badges are 56 by 48 from level 15 up and 40 by 44 below 14. At 14 only the next badge,
		// rank 15, uses the large size.
		if(tempexp.level>=19){
			expslider.value = 1;
			exp_label.text = string.Empty;
			currankflag.spriteName = "19."+tempexp.name;
			nextrankflag.enabled = false;
			currankflag.SetDimensions(56,48);
			nextrankflag.SetDimensions(56,48);
		}else{
			expslider.value = (float)tempexp.curexp/tempexp.maxexp;
			exp_label.text = string.Empty+tempexp.curexp+"/"+tempexp.maxexp;
			currankflag.spriteName = string.Empty+tempexp.level+"."+tempexp.name;
			nextrankflag.spriteName = string.Empty+(tempexp.level+1)+"."+tempexp.nextname;
			
			if(tempexp.level>=15){
				currankflag.SetDimensions(56,48);
				nextrankflag.SetDimensions(56,48);
			}else if(tempexp.level<14){
				currankflag.SetDimensions(40,44);
				nextrankflag.SetDimensions(40,44);
			}
			if(tempexp.level==14){
				currankflag.SetDimensions(40,44);
				nextrankflag.SetDimensions(56,48);
			}
		}
		
		showrankui(tempexp.level);
	}
	
	private bool poprankui = false;
	private int firstlevel = 0;
	private bool temp_first = false;
	
	public void showrankui(int level){
		// The first call records the starting level. The popup then opens once, when a later call
		// reports exactly one level higher.
		if(poprankui||isshowguide)
			return;
		
		if(!temp_first){
			firstlevel = level;
			temp_first = true;
		}
		
		if(level == (firstlevel+1)){
			GameUIController.instance.enable_rankui();
			poprankui = true;
		}
		
	}
	
	
	public void OnClickMainBtn(GameObject btn){
		Platform.HideFeatureView();
		MenuUIController.beginshow = BeginShow.main;
		Time.timeScale = 1;
		Application.LoadLevel(1);
		MidLoading.loadlevel = 0;
	}
	public void OnClickretryBtn(GameObject btn){
		
		Platform.HideFeatureView();
		// Retry costs the level's energy. If DecEnergy fails, the menu scene opens on the energy
		// view instead.
		if(GamePlayerprefs.instance.DecEnergy(curgamelevel_info.energy)){
			Platform.flurryEvent_level(GlobalInf.CurrentLevel, 9);
			Application.LoadLevel(1);
			MidLoading.loadlevel = 2;
			GlobalInf.gameover = false;
		}else{
			MenuUIController.beginshow = BeginShow.level_energy;
			Time.timeScale = 1;
			Application.LoadLevel(1);
			MidLoading.loadlevel = 0;
		}
	}
	public void OnClickstrongBtn(GameObject btn){
		Platform.HideFeatureView();
		MenuUIController.beginshow = BeginShow.garage;
		Time.timeScale = 1;
		Application.LoadLevel(1);
		MidLoading.loadlevel = 0;
	}
	
	public void disable(){
		NGUITools.SetActive(resultobj,false);
	}
	
}
