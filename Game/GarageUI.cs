/*
 * Hangar screen for ten planes. enable fixes the selected index, reads rank data and builds the
 * plane view; init_ui_info then reloads stored data, lock icons and hint dots. planeinfo_show is
 * the central refresh: it replaces the 3D model and fills in the name, stats, weapons, required
 * rank, stars and the buy or upgrade widget from the plane's saved state and table data. Update
 * animates the selector scrollbar after last/next clicks and eases the stat bars toward the
 * selected plane's values. Buying runs from the buy button to the confirmation popup to
 * OnClickBuyOKbtn, which spends the currency and refreshes the view.
 */
using UnityEngine;
using System.Collections.Generic;

public class GarageUI : MonoBehaviour {


	private GameObject uiobj;
	public GameObject[] PlanePrefab;

	public PosRot[] PlanePos;

	private GameObject planeobj;	//实际飞机物体

	//军衔
	public UIEventListener rankbtn;
	public UISprite currankflag;
	public UILabel currankname;
	public UILabel planenamelabel;

	//飞机属性
	public List<UISprite> scrollsp;
	public List<UILabel> valuelabel;

	public UISprite needrankflag;		//需求军衔
	public UIEventListener needrankbtn;

	//武器
	public UISprite[] weaponflags;
	public UIEventListener[] weaponbtn;

	//双人模式和条件模式
	public UISprite[] twoweaponflag;

	//装备，装配
	private DataSave_Plane curplanedata;	//当前飞机的解锁数据，临时用
	/// <summary>
	/// planebuydata and curpiece are set by planeinfo_show and read by the buy, rank, piece and
	/// star handlers, so those handlers depend on a plane having been shown first.
	/// </summary>
	private plane_buy planebuydata;		//临时用
	public UIWidget buywi;
	public UIWidget upgradewi;
	public UISprite buyflag;
	public UISprite lockflag;
	public UISprite buybtnflag;

	public UILabel buynumlabel;
	public UIEventListener buybtn;
	public UIEventListener upgradebtn;
	public UIEventListener piecebtn;	//碎片信息栏

	//动画
	public TweenPosition downlineAnima;
	public TweenPosition leftAnima;
	public TweenPosition rightAnima;
	public TweenAlpha showAnima;
	public UIEventListener showArea;
	public UIEventListener backshowbtn;

	//选择
	public UIEventListener lastbtn;
	public UIWidget lastwi;
	public UIEventListener nextbtn;
	public UIWidget nextwi;

	public UIScrollBar planescroll;
	/// <summary>
	/// Each last/next click moves the scrollbar value by this amount: 0.5 seconds at a rate of 0.4
	/// per second.
	/// </summary>
	private float scrollstep = 0.2f;
	public UIScrollView planescrollview;
	public List<UISprite> planelock;
	public List<UIEventListener> planebtn;

	public Transform selecttra;

	/// <summary>
	/// Timed scroll state. OnClicklastBtn and OnClicknextBtn write it and Update consumes it: start
	/// time, duration, target value and signed rate per second.
	/// </summary>
	private bool scrollmoveflag = false;
	private float starttime,intervaltime;
	private float endval,scrollrate;

	//属性条
	private bool showinfoscroll = false;
	private float time_showinfo;

	private PieceData curpiece;	//临时用

	//购买确认界面
	public UIWidget confirmwi;
	public Animation confirmani;
	public UIEventListener okbtn, closebtn;

	public UISprite spendflag;		//花费标志
	public UILabel spendnumlabel;		//花费数量

	//小红点
	public UISprite[] hintflags;

	//特价飞机的key
	public UIWidget hotsalewi;
	public UIEventListener hotsalebtn;

	public UISprite[] forstars;

	private expdata curexpdata;	//当前军衔信息

	//飞机属性值
	private int[] speed = new int[]{160,172,176,180,186,188,192,194,198,200};
	private int[] steer = new int[]{20,26,34,39,46,54,59,64,70,76};
	private int[] handling = new int[]{30,32,35,39,41,46,52,58,65,70};

	//飞机属性条
	private float[] hpscroll = new float[]{0.3f,0.35f,0.4f,0.45f,0.5f,0.55f,0.65f,0.75f,0.85f,0.95f};
	private float[] speedscroll = new float[]{0.2f,0.3f,0.4f,0.45f,0.52f,0.6f,0.75f,0.8f,0.85f,0.9f};
	private float[] steeringscroll = new float[]{0.5f,0.55f,0.6f,0.65f,0.7f,0.75f,0.8f,0.85f,0.9f,0.95f};
	private float[] handlingscroll = new float[]{0.3f,0.4f,0.45f,0.48f,0.52f,0.55f,0.6f,0.65f,0.7f,0.8f};

	/// <summary>
	/// Indexed by the digit in the weapon button names, weapon0 to weapon4.
	/// </summary>
	private string[] weaponname = new string[]{"Plate Armour","Machine Gun","Long-Range Missile","Multiple Target Missile","Missile lure"};	//武器名字提示

	//是否显示
	private bool isshowconfirm = false;		//判断是否显示购买确定框，用于返回

	/// <summary>
	/// -1 means no plane has been selected yet. enable then adopts its argument, and disable(true)
	/// resets the value to -1.
	/// </summary>
	private int curselect = -1;	//当前所选飞机的下标

	// Use this for initialization
	void Start () {

		for(int i=0;i<planebtn.Count;i++){	//点击飞机按钮的监听回调
			planebtn[i].onClick += OnClickPlaneBtn;
		}
		rankbtn.onClick = OnClickjunxianBtn;	//点击军衔回调

		lastbtn.onClick = OnClicklastBtn;	//之前按钮回调
		nextbtn.onClick = OnClicknextBtn;	//之后按钮回调

		buybtn.onClick = OnClickBuyBtn;		//点击购买按钮的回调
		upgradebtn.onClick += OnClickupgradeBtn;	//点击升级按钮的回调
		okbtn.onClick = OnClickBuyOKbtn;	//确定购买按钮回调
		closebtn.onClick = OnClickclosebtn;	//关闭购买确定框

		showArea.onDrag = OnDragshowarea;	//拖动表演区域的回调
		backshowbtn.onClick = backshowarea;	//返回按钮回调

		piecebtn.onClick = OnClickpiecebtn;	//点击碎片提示按钮的回调
		needrankbtn.onClick = OnClickneedrankbtn;	//点击军衔按钮的回调

		for(int i=0;i<weaponbtn.Length;i++)		//点击武器按钮的回调
		{
			weaponbtn[i].onClick =  OnClickweaponBtn;
		}

		hotsalebtn.onClick = OnClickhotsalebtn;	//点击购买特价飞机的回调
	}

	//初始化UI信息
	public void init_ui_info()
	{

		// personinfo_show runs first so that curexpdata is current when show_hintflag reads
		// curexpdata.level at the end.
		personinfo_show();		//军衔信息设置
		MenuPlayerprefs.instance.readStoreData();	//读取存储的数据
		initscroll();			//滑动条设置

		if(MenuPlayerprefs.instance.getmultipleisunlock()){		//双人模式是否解锁
			twoweaponflag[0].color = Color.white;
		}else{
			twoweaponflag[0].color = Color.black;
		}

		if(MenuPlayerprefs.instance.getmissisunlock()){			//条件模式是否解锁
			twoweaponflag[1].color = Color.white;
		}else{
			twoweaponflag[1].color = Color.black;
		}

		if(MenuPlayerprefs.instance.menufirst == 2){
			MenuUIController.instance.enable_guideui(false);		//指引到飞机界面
		}

		show_hintflag(curexpdata.level);	//提示显示

	}

	void Update(){

		if(scrollmoveflag)		//飞机滑动条
		{
			if(planescrollview.isbepress){		//如果滑动条被按下，则滑动窗口停止滑动
				scrollmoveflag = false;
				return;
			}
			// While inside intervaltime, the value advances by rate times deltaTime. At 0.4 per
			// second over 0.5 s that totals 0.2, one scrollstep. Once the time is up, the value
			// snaps to endval.
			if((Time.time - starttime) < intervaltime)		//执行定时器
			{
				planescroll.value += Time.deltaTime*scrollrate;
				// If the value has drifted more than one step away from the target, the motion
				// stops early.
				if(Mathf.Abs(planescroll.value - endval)>scrollstep)
				{
					scrollmoveflag = false;
				}
			}else{
				planescroll.value = endval;
				scrollmoveflag = false;
			}
		}

		if(showinfoscroll){		//属性条开始滑动
			time_showinfo+= Time.deltaTime;

			// A lerp factor of 5 times deltaTime closes about 5% of the remaining gap per frame at
			// 100 fps, so the bars approach their targets rather than jump to them.
			scrollsp[0].fillAmount = Mathf.Lerp(scrollsp[0].fillAmount,hpscroll[curselect],5*Time.deltaTime);	//hp滑动条滑动
			scrollsp[1].fillAmount = Mathf.Lerp(scrollsp[1].fillAmount,speedscroll[curselect],5*Time.deltaTime);	//速度滑动条滑动
			scrollsp[2].fillAmount = Mathf.Lerp(scrollsp[2].fillAmount,steeringscroll[curselect],5*Time.deltaTime);//平稳滑动条滑动
			scrollsp[3].fillAmount = Mathf.Lerp(scrollsp[3].fillAmount,handlingscroll[curselect],5*Time.deltaTime);	//操控滑动条滑动

			// After one second the easing stops wherever the bars are. planeinfo_show restarts it
			// by setting the flag again and resetting time_showinfo.
			if(time_showinfo>1f){
				showinfoscroll = false;
				time_showinfo = 0;
			}
		}

	}

	//界面状态7的提示是否显示
	public bool show_hintflag(int ranklevel){
		bool haveup = false;

		// Checks the first ten planes. A dot appears only when the rank reaches the plane's
		// unlocklevel and planehint for that plane is 1. The method returns true if at least one
		// dot is shown; for example, rank 5 with a flagged level-3 plane gives true.
		for(int i=0;i<10;i++){
			plane_buy hintplane = MenuDataController.instance.PlaneData[i];
			if(ranklevel >= hintplane.unlocklevel && MenuPlayerprefs.instance.planehint[i] == 1){
				hintflags[i].enabled = true;
				haveup = true;
			}else{
				hintflags[i].enabled = false;
			}
		}
		return haveup;
	}
	
	//飞机信息显示
	public void planeinfo_show(int planeindex){
		// The saved lock state and the static plane table are read for the same index.
		curplanedata = MenuPlayerprefs.instance.DS_Plane[planeindex];
		planebuydata = MenuDataController.instance.PlaneData[planeindex];

		planenamelabel.text = planebuydata.name;	//飞机名字

		//飞机显示和旋转
		if(planeobj != null)
		{
			// The previous model is destroyed first so that only one plane model exists. The new
			// model's position and rotation come from PlanePos for this index.
			GameObject.DestroyObject(planeobj);
		}

		planeobj = (GameObject)GameObject.Instantiate(PlanePrefab[planeindex]);
		planeobj.transform.position = PlanePos[planeindex].pos;
		planeobj.transform.rotation = Quaternion.Euler(PlanePos[planeindex].rot);

		// islock 0 shows the upgrade widget. Otherwise the buy widget is shown, with a grey button
		// and a lock icon when the rank is below unlocklevel.
		if(curplanedata.islock == 0){	//已解锁
			buywi.alpha = 0f;
			upgradewi.alpha = 1f;
			hotsalewi.alpha = 0f;
		}else{							//未解锁
			if(curexpdata.level>=planebuydata.unlocklevel){
				buybtnflag.spriteName = "JS_anNiu";
				lockflag.enabled = false;
			}else{
				buybtnflag.spriteName = "JS_anNiuHui";
				lockflag.enabled = true;
			}

			buywi.alpha = 1f;
			upgradewi.alpha = 0f;

			// The unlock type picks the cost icon. Types 0 and 1 show unlocknum. Type 2 shows
			// owned pieces over needed pieces, such as 3/10, and sets curpiece for the confirm and
			// piece handlers.
			switch(planebuydata.unlocktype){	//根据不同解锁方式显示不同信息
				case 0:
					buyflag.spriteName = "GY_zuanShi_01";
					buyflag.SetDimensions(32,24);
					spendflag.spriteName = "GY_zuanShi_01";
					spendflag.SetDimensions(32,24);
					buynumlabel.text = ""+planebuydata.unlocknum;
					spendnumlabel.text = ""+planebuydata.unlocknum;
					break;
				case 1:
					buyflag.spriteName = "CZ_jinBi_02";
					buyflag.SetDimensions(32,25);
					spendflag.spriteName = "CZ_jinBi_02";
					spendflag.SetDimensions(32,25);
					buynumlabel.text = ""+planebuydata.unlocknum;
					spendnumlabel.text = ""+planebuydata.unlocknum;
					break;
				case 2:
					curpiece = MenuDataController.instance.Getpiece(planebuydata.id);
					buyflag.spriteName = "GY_SP_"+curpiece.id;
					buyflag.SetDimensions(36,33);
					spendflag.spriteName = "GY_SP_"+curpiece.id;
					spendflag.SetDimensions(36,33);
					buynumlabel.text = ""+MenuPlayerprefs.instance.piecenum[curpiece.id]+"/"+planebuydata.unlocknum;
					spendnumlabel.text = ""+MenuPlayerprefs.instance.piecenum[curpiece.id]+"/"+planebuydata.unlocknum;
					break;
			}

			// The hot-sale badge appears only for plane 2 when saleid is 0, or for plane 5 when
			// saleid is 2.
			if((planeindex == 2 && MenuPlayerprefs.instance.saleid == 0) || (planeindex == 5 && MenuPlayerprefs.instance.saleid == 2)){
				hotsalewi.alpha = 1f;
			}else{
				hotsalewi.alpha = 0f;
			}
		}

		//飞机属性信息
		valuelabel[0].text = ""+planebuydata.hp;
		valuelabel[1].text = ""+(int)(speed[planeindex]*3.6f);
		valuelabel[2].text = ""+steer[planeindex];
		valuelabel[3].text = ""+handling[planeindex];
		showinfoscroll = true;	//滚动条允许滚动
		time_showinfo = 0;

		//武器显示
		for(int i=0;i<5;i++){
			// The first `weapons` of the five flags are visible; for example, weapons 3 shows
			// flags 0 to 2.
			if(i+1<=planebuydata.weapons){
				weaponflags[i].alpha = 1f;
			}else{
				weaponflags[i].alpha = 0f;
			}
		}

		//需求军衔显示
		if(planebuydata.unlocklevel == -1){
			needrankflag.spriteName = "1."+MenuPlayerprefs.instance.getplayername(0);
			needrankflag.SetDimensions(30,33);
		}else{
			needrankflag.spriteName = planebuydata.unlocklevel+"."+MenuPlayerprefs.instance.getplayername(planebuydata.unlocklevel-1);
			if(planebuydata.unlocklevel>=15){
				needrankflag.SetDimensions(40,34);
			}else{
				needrankflag.SetDimensions(30,33);
			}
		}

		show_star();

	}
	
	//显示等级
	public void show_star(){
		// The star value is scaled by ten and split into whole and half. 2.5 gives 25, which means
		// two full stars, a half star in slot 2 and the remaining slots hidden. Any nonzero tenth
		// counts as a half star.
		int tstar = (int)(planebuydata.star*10);
		int istar = tstar/10;
		bool half = tstar%10 != 0;	//还有余数
		
		for(int i=0;i<forstars.Length;i++){
			if(i<istar){
				forstars[i].spriteName = "JS_xing2";
				forstars[i].enabled = true;
			}else if(i==istar && half){
				forstars[i].spriteName = "JS_banXing";
				forstars[i].enabled = true;
			}else{
				forstars[i].enabled = false;
			}
		}
	}
	
	//滑动条
	public void initscroll(){
		for(int i=0;i<10;i++){
			if(MenuPlayerprefs.instance.DS_Plane[i].islock == 1){
				planelock[i].enabled = true;
			}else{
				planelock[i].enabled = false;
			}
		}
		// Centres the selected plane: index 2 gives 0, index 5 gives 3/7 and index 9 gives 1.
		planescroll.value = (curselect-2)/7f;		//当前飞机显示在界面中间
	}
	
	public void personinfo_show(){
		curexpdata = MenuPlayerprefs.instance.GetExp();
		// The level is capped at 19 inside curexpdata itself, so later comparisons against
		// unlocklevel use the capped value.
		if(curexpdata.level >= 19){
			curexpdata.level = 19;
			currankflag.spriteName = "19."+curexpdata.name;
			currankname.text = curexpdata.name;
			currankflag.SetDimensions(56,48);
		}else{
			currankflag.spriteName = ""+curexpdata.level+"."+curexpdata.name;
			currankname.text = curexpdata.name;
			if(curexpdata.level>=15){
				currankflag.SetDimensions(56,48);
			}else{
				currankflag.SetDimensions(40,44);
			}
		}
	}
	
	//改变滑动条
	public void ChangeScroll(){
		// Each arrow hides within 0.01 of its end of the bar. Alpha is written only when it
		// changes.
		if(planescroll.value < 0.01){
			lastwi.alpha = 0f;
		}else if(lastwi.alpha != 1f){
			lastwi.alpha = 1f;
		}
		if(planescroll.value > 0.99){
			nextwi.alpha = 0f;
			return;
		}
		if(nextwi.alpha != 1f){
			nextwi.alpha = 1f;
		}
	}
	
	//点击升级按钮的回调
	public void OnClickupgradeBtn(GameObject btn){
		Debug.Log("QUATABEX-----update");
		AudioController.instance.play(AudioType.UI_BTN);
		// disable(false) keeps curselect. enable then reuses it because it is not -1.
		disable(false);
		MenuUIController.instance.enable_upgradeui(curselect);
	}
	
	//点击购买按钮的回调
	public void OnClickBuyBtn(GameObject btn){
		Debug.Log("QUATABEX-----buy");
		// An unlocklevel of -1 always passes this check. Passing opens the confirmation popup;
		// failing shows a hint naming the required rank.
		if(curexpdata.level >= planebuydata.unlocklevel){	//官职大于解锁
			
			AudioController.instance.play(AudioType.UI_BTN);
		
			isshowconfirm = true;
			confirmwi.alpha = 1;
			// The popup animation is rewound to time 0 and played forward. OnClickclosebtn plays
			// the same clip in reverse.
			confirmani["PopWinAnimation"].time = 0;
			confirmani["PopWinAnimation"].speed = 1;
			confirmani.Play();
			MenuBackController.instance.ChangeMenuUIstate(MenuUIState.confirm_buyplane);
		}else{
			
			AudioController.instance.play(AudioType.UI_pophit);
			
			MenuUIController.instance.enable_hitinfoui(hitinfoid.rank,MenuPlayerprefs.instance.getplayername(planebuydata.unlocklevel-1));
		}
	}
	
	//点击军衔按钮的回调
	public void OnClickneedrankbtn(GameObject btn){
		Debug.Log("QUATABEX-----needrank");
		if(planebuydata.unlocklevel == -1){
			MenuUIController.instance.enable_hitinfoui(hitinfoid.rank,MenuPlayerprefs.instance.getplayername(0));
		}else{
			MenuUIController.instance.enable_hitinfoui(hitinfoid.rank,MenuPlayerprefs.instance.getplayername(planebuydata.unlocklevel-1));
		}
	}
	
	//点击武器按钮的回调
	public void OnClickweaponBtn(GameObject btn){
		Debug.Log("QUATABEX-----weapon");
		switch(btn.name){
			case "weapon0":
				MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon,weaponname[0]);
				break;
			case "weapon1":
				MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon,weaponname[1]);
				break;
			case "weapon2":
				MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon,weaponname[2]);
				break;
			case "weapon3":
				MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon,weaponname[3]);
				break;
			case "weapon4":
				MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon,weaponname[4]);
				break;
		}
	}
	
	//点击确定购买按钮的回调
	public void OnClickBuyOKbtn(GameObject btn){
		Debug.Log("QUATABEX-----buyok");
		// Each unlock type spends its currency through a Dec call; when it returns false nothing
		// is spent and a fallback screen opens. Case 0 opens the charge UI with 1, case 1 opens it
		// with 0, and case 2 opens the piece source screen. On success the plane is saved as
		// unlocked, its lock icon is cleared, the view is redrawn and the confirm state is popped.
		switch(planebuydata.unlocktype){
			case 0:
				if(MenuPlayerprefs.instance.DecDiamond(planebuydata.unlocknum)){
					AudioController.instance.play(AudioType.UI_BUY);
					
					MenuPlayerprefs.instance.save_plane_lock(curselect);
					planelock[curselect].enabled = false;
					planeinfo_show(curselect);
					MenuBackController.instance.BackMenuUIstate();
				}else{
					
					AudioController.instance.play(AudioType.UI_BTN1);
					
					MenuUIController.instance.enable_chargeui(1);
				}
				break;
			case 1:
				if(MenuPlayerprefs.instance.DecMoney(planebuydata.unlocknum)){
					AudioController.instance.play(AudioType.UI_BUY);
					
					MenuPlayerprefs.instance.save_plane_lock(curselect);
					planelock[curselect].enabled = false;
					planeinfo_show(curselect);
					MenuBackController.instance.BackMenuUIstate();
				}else{
					
					AudioController.instance.play(AudioType.UI_BTN1);
					
					MenuUIController.instance.enable_chargeui(0);
				}
				break;
			case 2:
				if(MenuPlayerprefs.instance.DecPiece(curpiece.id,planebuydata.unlocknum)){
					AudioController.instance.play(AudioType.UI_BUY);
					
					MenuPlayerprefs.instance.save_plane_lock(curselect);
					// Piece unlocks also record savepieceflag for the piece id.
					MenuPlayerprefs.instance.savepieceflag(curpiece.id);
					planelock[curselect].enabled = false;
					planeinfo_show(curselect);
					MenuBackController.instance.BackMenuUIstate();
				}else{
					
					AudioController.instance.play(AudioType.UI_pophit);
					
					MenuUIController.instance.enable_getpieceui(curpiece);
				}
				break;
		}
		// The popup is hidden whatever the outcome.
		confirmwi.alpha = 0;
	}
	
	//点击碎片提示栏按钮的回调
	public void OnClickpiecebtn(GameObject btn){
		Debug.Log("QUATABEX-----piece");
		if(planebuydata.unlocktype == 2)
		{
			MenuUIController.instance.enable_getpieceui(curpiece);
			AudioController.instance.play(AudioType.UI_BTN);
		}
	}
	
	//点击关闭窗口按钮的回调
	public void OnClickclosebtn(GameObject btn){
		Debug.Log("QUATABEX-----close");
		// Ignored unless the popup is open, so repeated clicks start the reverse animation only
		// once.
		if(!isshowconfirm){
			return;
		}
		isshowconfirm = false;
		
		AudioController.instance.play(AudioType.UI_BTN);
		// Plays the clip backwards from its end. confirmClose then hides the popup and pops the
		// menu state once the clip length has passed.
		confirmani["PopWinAnimation"].time = confirmani.clip.length;
		confirmani["PopWinAnimation"].speed = -1;
		confirmani.Play();
		Invoke("confirmClose",confirmani.clip.length);
	}
	
	public void confirmClose(){
		confirmwi.alpha = 0;
		MenuBackController.instance.BackMenuUIstate();
	}
	
	//点击上一架飞机的回调
	public void OnClicklastBtn(GameObject btn){
		Debug.Log("QUATABEX-----last");
		// Ignored while a scroll is already running or when the bar is at 0.
		if(scrollmoveflag || planescroll.value == 0f){
			return;
		}
		scrollmoveflag = true;
		
		AudioController.instance.play(AudioType.UI_BTN1);
		starttime = Time.time;
		intervaltime = 0.5f;
		scrollrate = -0.8f/2;
		endval = planescroll.value - scrollstep;
		// Near the start, the duration shrinks in proportion to the remaining distance. A value of
		// 0.1 gives 0.1 / 0.2 × 0.5 = 0.25 s and a target of 0.
		if(planescroll.value < scrollstep){
			intervaltime = planescroll.value/scrollstep * intervaltime;
			endval = 0f;
		}
	}
	
	//点击下一架飞机的回调
	public void OnClicknextBtn(GameObject btn){
		Debug.Log("QUATABEX-----next");
		if(scrollmoveflag || planescroll.value == 1f){
			return;
		}
		scrollmoveflag = true;
		
		AudioController.instance.play(AudioType.UI_BTN1);
		starttime = Time.time;
		intervaltime = 0.5f;
		scrollrate = 0.8f/2;
		endval = planescroll.value + scrollstep;
		// Mirror of the last-button case. A value of 0.9 gives 0.25 s and a target of 1.
		if(1f-planescroll.value < scrollstep){
			intervaltime = (1f-planescroll.value)/scrollstep * intervaltime;
			endval = 1f;
		}
	}
	
	//点击飞机按钮方法
	public void OnClickPlaneBtn(GameObject btn){
		
		// Button names item0, item1 and so on map to plane indices. A name that matches none of
		// them is ignored.
		for(int i=0;i<planebtn.Count;i++){
			if(btn.name.Equals("item"+i)){
				clickplaneitem(i);
				break;
			}
		}
	}
	
	//点击某一飞机的实际处理函数
	public void clickplaneitem(int index){
		if(curselect == index)		//点击的是当前飞机，直接返回
		{
			return;
		}
		AudioController.instance.play(AudioType.UI_BTN);
		// The selection frame is reparented to the clicked button and zeroed so it sits on that
		// item.
		selecttra.parent = planebtn[index].transform;				//设置选框父节点
		selecttra.localPosition = Vector3.zero;						//设置选框位置
		curselect = index;											//设置当前新选中飞机
		planeinfo_show(index);										//根据下标显示飞机信息
		// Clearing a visible dot is also saved through set_planehint.
		if(hintflags[index].enabled){								//如果提示标志显示的，则需设置提示消除
			hintflags[index].enabled = false;
			MenuPlayerprefs.instance.set_planehint(index);
		}
	}

	//拖拉表演区域回调
	public void OnDragshowarea(GameObject btn,Vector2 delta){
		Debug.Log("QUATABEX-----dragshowarea");
		if(MenuBackController.instance.curstate == MenuUIState.showplaneui){	//如果已经是这个状态，则直接返回
			return;
		}
		// Compares the squared drag length against 64 scaled by ratioReltoUI. With a ratio of 1, a
		// drag of 8 units or more switches to showplaneui and plays every tween forward.
		if(Vector2.SqrMagnitude(delta)>=64 * GlobalInf.ratioReltoUI){		//如果拖动幅度大于 8*8则转入
			MenuBackController.instance.ChangeMenuUIstate(MenuUIState.showplaneui);
			
			MenuUIController.instance.uplineui.AnimaPlayF();
			downlineAnima.PlayForward();
			leftAnima.PlayForward();
			rightAnima.PlayForward();
			showAnima.PlayForward();
			MenuUIController.instance.jikucam.startfun();
			
		}
	}
	
	//点击返回按钮
	public void backshowarea(GameObject btn){
		Debug.Log("QUATABEX-----backShowArea");
		
		AudioController.instance.play(AudioType.UI_BTN1);
		
		MenuBackController.instance.BackMenuUIstate();
		
		// Reverses each tween that OnDragshowarea played forward and resets the rotation.
		MenuUIController.instance.uplineui.AnimaPlayR();
		downlineAnima.PlayReverse();
		leftAnima.PlayReverse();
		rightAnima.PlayReverse();
		showAnima.PlayReverse();
		MenuUIController.instance.jikucam.ResetRotate();
	}
	
	//点击军衔按钮
	public void OnClickjunxianBtn(GameObject btn){
		Debug.Log("QUATABEX-----junxian");
		
		AudioController.instance.play(AudioType.UI_BTN);
		
		MenuUIController.instance.enable_junxianui();
	}
	
	//点击特价飞机按钮
	public void OnClickhotsalebtn(GameObject btn){
		Debug.Log("QUATABEX-----hotsalebtn");
		MenuUIController.instance.AutoSaleui();
	}
	
	//使能
	public void enable(int num){
		Debug.Log("+++ GarageUI.enable");
		Adunion4Unity.Instance.ShowVideoIcon(0);
		IMO.GalriTraUtils.THIS.temp = 1;
		AdVedioCallBack.Instance.SetCallback(MenuPlayerprefs.instance.VideoCallBackCoin);
		if(uiobj == null){
			uiobj = gameObject;
		}
		NGUITools.SetActive(uiobj,true);
		
		// curselect keeps the last plane unless disable(true) has reset it.
		if(curselect == -1){
			curselect = num;
		}
		// planeinfo_show compares against curexpdata.level, which personinfo_show fills in.
		personinfo_show();		//军衔信息先于飞机信息
		planeinfo_show(curselect);
		selecttra.parent = planebtn[curselect].transform;
		selecttra.localPosition = Vector3.zero;

		// init_ui_info refreshes the rank again, reloads stored data and places the scrollbar from
		// curselect, which is set by this point.
		init_ui_info();

	}

	//取消使能
	public void disable(bool isreset){
		Adunion4Unity.Instance.HiddenVideoIcon();
		// true forgets the selection so the next enable uses its argument. The model is destroyed
		// either way.
		if(isreset){
			curselect = -1;
		}
		NGUITools.SetActive(uiobj,false);
		if(planeobj != null){
			GameObject.DestroyObject(planeobj);
		}
	}
}
