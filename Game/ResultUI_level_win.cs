/*
 * Shows the victory screen: it works out the stars earned, writes the three task descriptions,
 * grants the level's experience, gold and any piece drops, and animates the experience bar and
 * star icons. enable starts the ShowStar coroutine before init_ui_info. init_ui_info runs
 * levelinfoshow, which fills starshowflag. ShowStar reads those flags only after its first wait,
 * so they are set in time. After the stars, the rating popup appears while showrate is 0;
 * otherwise the ads appear. The bar and the one-time rank-up popup work as on the defeat screen.
 */
using UnityEngine;
using System.Collections;
using IMO;

public class ResultUI_level_win : MonoBehaviour {
	private GameObject resultobj;
	
	public UIEventListener mainbtn;
	public UIEventListener nextbtn;
	
	public UILabel timelabel;
	public UILabel[] taskstarlabel;
	public UISprite[] starflag;
	public UISprite[] upstarflag;
	
	public UILabel explabel;
	public UILabel moneylabel;
	
	public Transform[] fixobj;
	
	public GameObject[] getobj;
	public Piece_item[] getpiece;
	
	GameLevel curgamelevel_info;
	
	public UISlider expslider;
	public UISprite currankflag;
	public UISprite nextrankflag;
	public UILabel exp_label;
	private float curexp;
	private float rateexp;
	private int endexp;
	private bool exprunflag;
	
	public UIWidget ratewi;
	public Animation scaleanima;
	public UIEventListener rateyesbtn;
	public UIEventListener rateclosebtn;
	
	public UIWidget colliderwi;

	// Use this for initialization
	void Start () {
		instance = this;
		mainbtn.onClick = OnClickmainBtn;
		nextbtn.onClick = OnClicknextBtn;
		rateyesbtn.onClick = OnClickrateyesBtn;
		rateclosebtn.onClick = OnClickratecloseBtn;
	}
	
	private bool poprankui = false;
	private int firstlevel = 0;
	private bool temp_first = false;
	private bool isshowrate;
	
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
	
	public static ResultUI_level_win instance;
	
	bool[] starshowflag = new bool[3];
	/// <summary>
	/// Lights star step at once if it is still pending. Clearing its flag keeps ShowStar from
	/// lighting it again or playing its sound.
	/// </summary>
	public void starstep(int step){
		if(starshowflag[step] == false){
			return;
		}
		starshowflag[step] = false;
		upstarflag[step].enabled = true;
	}
	
	/// <summary>
	/// Before each of the three stars, and once more after them, this waits about 0.3 seconds by
	/// summing Time.deltaTime. It then hides colliderwi and chooses between the rating popup and
	/// the ads.
	/// </summary>
	IEnumerator ShowStar(){
		for(int i = 0;i<3;i++){
			
			float k = 0;
			while(k<0.3f){
				k+=Time.deltaTime;
				yield return 0;
			}
			
			if(starshowflag[i]){
				starshowflag[i] = false;
				upstarflag[i].enabled = true;
				AudioController.instance.play(AudioType.UI_star);
			}
		}
		
		float t = 0;
		while(t<0.3f){
			t+=Time.deltaTime;
			yield return 0;
		}
		
		colliderwi.alpha = 0;
		// The game UI state switches to rate while the popup is up, and setrate is called right
		// after it opens.
		if(GamePlayerprefs.instance.showrate == 0){
			showrate();
			gamebackctl.instance.ChangeGameUIstate(GameUIState.rate);
			GamePlayerprefs.instance.setrate();
		}else{
			Platform.ShowFeatureView();
			Platform.ShowFullScreenSmall();
		}
	}

	public void enable(){
		
		if(resultobj==null){
			resultobj = gameObject;
		}
		
		GalriTraUtils.THIS.temp = 2;
		
		NGUITools.SetActive(resultobj,true);
		
		StartCoroutine("ShowStar");
		
		init_ui_info();
		AudioController.instance.play(AudioType.UI_gameover_suc);
		
		colliderwi.alpha = 1;
	}
	
	public void init_ui_info(){
		Debug.Log("+++ init_ui_info() : Void");
		
		Adunion4Unity.Instance.ShowVideoIcon();
		
		levelinfoshow();
		saveAchi();
						
		// When a reward video finishes, VideoCallBack_Level runs and grants the level's gold a
		// second time.
		AdVedioCallBack.Instance.SetCallback(VideoCallBack_Level);

	}
	
	
	public void saveAchi(){
		GamePlayerprefs.instance.readachievement();
		GamePlayerprefs.instance.readdailytask();
		GamePlayerprefs.instance.savefightinfo();
		GamePlayerprefs.instance.savedailytask(1,1);
	}
	
	public void levelinfoshow(){
		
		bool[] newflag = TasksController.instance.check_star();
		// On a first play every star counts, and a total time above 300 seconds is shown as 280.
		if(GlobalInf.gamefirst){
			for(int i = 0;i<newflag.Length;i++){
				newflag[i] = true;
			}
			if(TasksController.instance.alltime>300){
				timelabel.text = MyMath.TimeSet(280);
			}else{
				timelabel.text = MyMath.TimeSet(TasksController.instance.alltime);
			}
			GamePlayerprefs.instance.set_popsaleflag();
		}else{
			timelabel.text = MyMath.TimeSet(TasksController.instance.alltime);
		}
		
		// Stars are lit in order by count, while starflag marks each task separately. For example,
		// flags false, true, true give starnum 2: stars 0 and 1 light, but tasks 1 and 2 are the
		// ones checked.
		int starnum = 0;
		for(int i = 0;i<3;i++){
			if(newflag[i])
				starnum++;
		}
		for(int i = 0;i<3;i++){
			if(i<starnum){
				starshowflag[i] = true;
			}else{
				starshowflag[i] = false;
			}
		}
		
		// sontype holds a percentage for left, a case number for destroy and protect, and seconds
		// for time. Integer division turns 150 seconds into "2 min".
		LevelStar temptask = new LevelStar();
		
		for(int i = 0;i<3;i++){
			temptask = TasksController.instance.StarList[i];
			taskstarlabel[i].text = (i+1)+". ";
			
			switch(temptask.type){
			case TaskType.depletion:
				taskstarlabel[i].text+="complete the level";
				break;
			case TaskType.left:
				taskstarlabel[i].text+="at least "+temptask.sontype+"% HP";
				break;
			case TaskType.destroy:
				switch(temptask.sontype){
				case 0:
					taskstarlabel[i].text+="kill all enemy";
					break;
				case 1:
					taskstarlabel[i].text+="shoot down all the fighters";
					break;
				case 2:
					taskstarlabel[i].text+="destroy all buildings";
					break;
				case 3:
					taskstarlabel[i].text+="destroy all warships";
					break;
				default:
					break;
				}
				break;
			case TaskType.protect:
				switch(temptask.sontype){
				case 0:
					taskstarlabel[i].text+="protect all friendly units";
					break;
				case 1:
					taskstarlabel[i].text+="protect all friendly fighters";
					break;
				case 2:
					taskstarlabel[i].text+="protect all friendly buildings";
					break;
				case 3:
					taskstarlabel[i].text+="protect all friendly warships";
					break;
				default:
					break;
				}
				break;
			case TaskType.time:
				taskstarlabel[i].text+="finish the level in "+(temptask.sontype/60)+" min";
				break;
			case TaskType.latent:
				taskstarlabel[i].text+="latent task success";
				break;
			case TaskType.speed:
				taskstarlabel[i].text+="success the speed competition";
				break;
			default:
				break;
			}
			
			if(newflag[i]){
				starflag[i].enabled = true;
			}else{
				starflag[i].enabled = false;
			}
		}
		
		curgamelevel_info = TasksController.instance.curgamelevel;
		
		explabel.text = string.Empty + curgamelevel_info.success_exp;
		moneylabel.text = string.Empty + curgamelevel_info.success_gold;
		
		// As on the defeat screen, the bar starts from the total before add_exp and fills in about
		// two seconds.
		curexp = GamePlayerprefs.instance.allexp;
		endexp = (int)curexp + curgamelevel_info.success_exp;
		rateexp = curgamelevel_info.success_exp/2f;
		
		expshow((int)curexp);
		exprunflag = true;
		
		
		int dropnum = 0;
		//drop picese
		for(int i = 0;i<2;i++){
			if(curgamelevel_info.dropitem[i].dropid!=-1){
				if(Random.Range(1, 101)<=curgamelevel_info.dropitem[i].gailv){
					GamePlayerprefs.instance.readpiece();
					
					PieceData tmppiece = DataController.instance.Getpiece(curgamelevel_info.dropitem[i].dropid);
					getpiece[i].enable(tmppiece,1);
					GamePlayerprefs.instance.addpiece(tmppiece.id,1);
					dropnum++;
				}else{
					NGUITools.SetActive(getobj[i],false);
				}
			}else{
				NGUITools.SetActive(getobj[i],false);
			}
		}
		
		//skip the piece	
		if(dropnum==0){
			// This recenters the reward row. With no piece, the two fixed rewards sit at -30 and
			// 30. With one piece, the rewards and the piece sit at -60, 0 and 60. With two pieces,
			// the scene layout is kept.
			fixobj[0].transform.localPosition = new Vector3(-30,-18,0);
			fixobj[1].transform.localPosition = new Vector3(30,-18,0);
		}else if(dropnum == 1){
			fixobj[0].transform.localPosition = new Vector3(-60,-18,0);
			fixobj[1].transform.localPosition = new Vector3(0,-18,0);
			if(getobj[0].active){
				getobj[0].transform.localPosition = new Vector3(60,-18,0);
			}else{
				getobj[1].transform.localPosition = new Vector3(60,-18,0);
			}
		}
		
		// The event value is 5 plus the star count, so three stars send 8.
		Platform.flurryEvent_level(GlobalInf.CurrentLevel,5+starnum);

		// Saves newflag after the first-play override, not the raw result of check_star.
		GamePlayerprefs.instance.save_level_info(newflag);
		
		GamePlayerprefs.instance.add_exp(curgamelevel_info.success_exp);
		GamePlayerprefs.instance.add_money(curgamelevel_info.success_gold);
		
	}
	
	public void expshow(int expnum){
		
		expdata tempexp = GamePlayerprefs.instance.GetExp(expnum);
		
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
	
	public void showrankui(int level){
		// Returns early once the popup has opened or while isshowrate is set. Otherwise it records
		// the first level seen and opens the popup on exactly the next level.
		if(poprankui || isshowrate)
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
	
	public void OnClickmainBtn(GameObject btn){
		Adunion4Unity.Instance.HiddenVideoIcon();
		Platform.HideFeatureView();
		MenuUIController.beginshow = BeginShow.main;
		Time.timeScale = 1;
		Application.LoadLevel(1);
		MidLoading.loadlevel = 0;
	}
	public void OnClicknextBtn(GameObject btn){
		Adunion4Unity.Instance.HiddenVideoIcon();
		Platform.HideFeatureView();
		MenuUIController.beginshow = BeginShow.level;
		Time.timeScale = 1;
		Application.LoadLevel(1);
		MidLoading.loadlevel = 0;
	}
	
	public void showrate(){
		ratewi.alpha = 1;
		animplay();
	}
	
	/// <summary>
	/// Both rating buttons hide the popup and restore the previous game UI state; the yes button
	/// also logs the event and opens the rating.
	/// </summary>
	public void OnClickrateyesBtn(GameObject btn){
		ratewi.alpha = 0;
		gamebackctl.instance.BackGameUIstate();
		Platform.flurryEvent_guide_rate();
		Platform.Rating();
	}
	public void OnClickratecloseBtn(GameObject btn){
		ratewi.alpha = 0;
		gamebackctl.instance.BackGameUIstate();
	}
	
	
	
	
	/// <summary>
	/// Rewinds the clip to its start and plays it forward.
	/// </summary>
	public void animplay(){
		scaleanima["PopWinAnimation"].time = 0;
		scaleanima["PopWinAnimation"].speed = 1;
		scaleanima.Play();
	}
	public void dis_rate(){
		ratewi.alpha = 0;
		gamebackctl.instance.BackGameUIstate();
	}
	
	public void disable(){
		NGUITools.SetActive(resultobj,false);
	}
	
	/// <summary>
	/// Grants success_gold again and shows the reward dialog; VideoCallBack grants the same gold
	/// without the dialog.
	/// </summary>
	public void VideoCallBack_Level() {
		Adunion4Unity.Instance.HiddenVideoIcon();
		int money = curgamelevel_info.success_gold;
		GamePlayerprefs.instance.add_money(money);
		Adunion4Unity.Instance.ShowVideoRewardDlg(money);
	}
	
	public void VideoCallBack() {
		Adunion4Unity.Instance.HiddenVideoIcon();
		int money = curgamelevel_info.success_gold; 
		GamePlayerprefs.instance.add_money(money);
	}
}
