/*
 * Keeps the player's saved progress, currencies and unlocks in memory and mirrors each change into
 * Unity PlayerPrefs, mostly under keys built as a prefix plus an array index. Awake sizes the
 * arrays first. Most read methods load their group of keys once, guarded by a flag; readpiece and
 * readstartplane reload on every call. The save, add, dec and unlock methods change a field and
 * write its key at once, and several of them also call MenuUIController, MenuDataController and
 * Platform, so those must already be set up. On focus loss it flushes PlayerPrefs, and on focus
 * loss or quit it schedules local notifications based on how much energy is missing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// A single shared object is reached through the static instance field; any other copy keeps
/// working on its own fields but cannot be reached through instance.
/// </summary>
public class MenuPlayerprefs : MonoBehaviour
{
	/// <summary>
	/// Set only by the first Awake, and cleared by OnDestroy only when that same object is
	/// destroyed.
	/// </summary>
	public static MenuPlayerprefs instance;

	/// <summary>
	/// Index into DS_Plane of the plane chosen to start with. It is read from the startplane key,
	/// which gives 0 when the key is absent.
	/// </summary>
	[HideInInspector]
	//存储起始机身编号
	public int StartPlane = 0;
	/// <summary>
	/// The currency and energy fields start at 0 here. readBaseData replaces them with saved
	/// values, or on first run with 200 coins, 20 diamonds and 30 of 30 energy.
	/// </summary>
	[HideInInspector]
	//玩家当前金币值
	public int allmoney=0;
	//玩家钻石值
	[HideInInspector]
	public int alldiamond=0;
	//玩家当前体力值
	[HideInInspector]
	public int allenergy=0;
	//玩家当前经验值
	[HideInInspector]
	public int allexp=0;
	//玩家最大体力值
	[HideInInspector]
	public int maxenergy=0;
	//体力值开始增加时间
	[HideInInspector]
	public string EnergyStartTime="1";
	//购买最大体力值次数
	[HideInInspector]
	public int energylimittimes=0;

	//当前游戏关卡
	[HideInInspector]
	public int curgamelevel=0;
	//下一剧情关卡
	[HideInInspector]
	public int nextlevel=0;
	//大关卡信息
	public int[] biglevelinfo;
	//关卡星数信息
	public int[] levelstar;

	//关卡宝箱信息
	public int[] levelboxinfo;


	//每日任务信息
	public DateSave_Challenge[] DS_Challenge;

	//飞机存储信息类
	public DataSave_Plane[] DS_Plane;
	//基础关卡已解锁信息
	public weaponlock[] armourlock;
	/// <summary>
	/// Each weaponlock array holds one entry per weapon of its kind. islock 0 means unlocked and
	/// curlv is the upgrade level; both are saved under the kind's own key prefix.
	/// </summary>
	public weaponlock[] gunlock;
	public weaponlock[] longlock;
	public weaponlock[] multiplelock;
	public weaponlock[] misslock;

	//碎片数量信息类
	public int[] piecenum;
	//五星成就完成次数
	public int[] ds_star_achi;
	//基础成就完成个数
	public int[] ds_item_achi;
	//每日任务完成信息
	public int[] daytask_item;
	//拥有旧版宝箱数量
	[HideInInspector]
	public int haveboxnum=0;
	//已打开宝箱总数
	[HideInInspector]
	public int allopenboxnum=0;
	//新版宝箱碎片数信息
	public int[] pieceflag;
	
	//进去是否出现免费金币弹窗
	[HideInInspector]
	public int firstshowgame=0;
	
	//挑战提示
	public int[] challengehint;
	//飞机提示
	public int[] planehint;

	//主菜单第一次打开
	[HideInInspector]
	public int menufirst=1;
	//bonus第一次打开
	[HideInInspector]
	public int bonusisfirst=1;
    //商城打折信息
    [HideInInspector]
    public int saleid=0;
    //打折是否是第一次弹出
    [HideInInspector]
    public int popsaleflag = 0;
    //打折开始时间
    [HideInInspector]
    public string SaleStartTime = "1";

	//数据是否已读取
	private bool basedataflag=false;
	/// <summary>
	/// Each flag lets its read method run once per object. Nothing here clears them, so a second
	/// read keeps the in-memory values even after DelAll.
	/// </summary>
	private bool chahintflag=false;
	private bool boxflag=false;
	private bool dailyflag=false;
	private bool achiflag=false;
	private bool storeflag=false;
	private bool challengeflag=false;
	private bool alllevelflag=false;

    //不可删除玩家升级经验值
    private int[] playerExp = { 160, 307, 1010, 1502, 1983, 3866, 4892, 5882, 6837, 10549, 15364, 13926, 15291, 16573, 22399, 19154, 20167, 21095 };
    //不可删除玩家等级称号
    private string[] rankname = { "Airman Basic", "Airman", "Airman First Class", "Senior Airman", "Staff Sergeant", "Technical Sergeant",
                                "Master Sergeant", "Chief Master Sergeant", "Second Lieutenant", "First Lieutenant",
                                "Captain", "Major", "Lieutenant Colonel", "Colonel", "Brigadier General", "Major General", "Lieutenant General",
                                "General", "General of the Air Force" };
    //不可删除成就任务统计
    private int[] finishNum = { 6, 3, 2, 3, 1, 20 ,600};

	/// <summary>
	/// Allocates every array before any read method runs, and the sizes fix how many keys each read
	/// loop loads. For example, levelstar gets 8*6 = 48 entries, one for each level of eight big
	/// levels with six levels each.
	/// </summary>
	void Awake()
	{
		// Only the first object claims the static slot; a later one still runs the array setup
		// below.
		if(instance == null)
		{
			instance = this;
		}
        biglevelinfo = new int[8];
        levelstar = new int[8 * 6];
        levelboxinfo = new int[4 * 4];
        DS_Challenge = new DateSave_Challenge[4];
        DS_Plane = new DataSave_Plane[10];
        armourlock = new weaponlock[8];
        gunlock = new weaponlock[10];
        longlock = new weaponlock[8];
        multiplelock = new weaponlock[8];
        misslock = new weaponlock[2];
        piecenum = new int[10];
        ds_star_achi = new int[18];
        ds_item_achi = new int[18];
        daytask_item = new int[7];
        pieceflag = new int[10];
        challengehint = new int[12];
        planehint = new int[10];
	}
	public void readstartplane()
	{
		// GetInt without a default gives 0, so plane 0 is the start plane on first run.
		StartPlane=PlayerPrefs.GetInt("startplane");
	}
	public void savestartplane(int startnum)
	{
		// Skips the write when the value has not changed.
		if(StartPlane!=startnum)
		{
			StartPlane=startnum;
			PlayerPrefs.SetInt("startplane",startnum);
		}
	}
	public void readBaseData()
	{
		// Runs once per object, so later calls keep whatever the add and dec methods have since
		// changed in memory.
		if(basedataflag)
			return;
		
		basedataflag=true;
		
		allmoney=PlayerPrefs.GetInt("coin",200);
		alldiamond=PlayerPrefs.GetInt("diamond",20);
		allenergy=PlayerPrefs.GetInt("energy",30);
		allexp=PlayerPrefs.GetInt("exp",0);
		maxenergy=PlayerPrefs.GetInt("maxenergy",30);
		// Holds DateTime tick counts as text, written by DecEnergy and SetMaxenergy; when the key
		// is missing it falls back to "1".
		EnergyStartTime=PlayerPrefs.GetString("energystarttime","1");
		energylimittimes=PlayerPrefs.GetInt("energylimittimes",0);
		firstshowgame=PlayerPrefs.GetInt("firstshowgame",0);

		menufirst=PlayerPrefs.GetInt("menufirst",1);
		bonusisfirst=PlayerPrefs.GetInt("bonusfirst",1);
        saleid = PlayerPrefs.GetInt("saleid", 0);
        SaleStartTime = PlayerPrefs.GetString("salestarttime", "1");
        popsaleflag = PlayerPrefs.GetInt("popsaleflag", 0);
		// readAllLevel reads the same curlevel key again.
		curgamelevel=PlayerPrefs.GetInt("curlevel",0);
	}

	public void setmenufirst()
	{
		// Clears the first-open flag both in memory and in storage; nothing here sets it back to
		// 1.
		menufirst=0;
		PlayerPrefs.SetInt("menufirst",0);
	}
	public void setbonusfirst(int num)
	{
		bonusisfirst=num;
		PlayerPrefs.SetInt("bonusfirst",num);
	}

    //购买物品使用的商品折扣ID
    public void save_sale(int id)
    {
        saleid = id;
        // Records when the sale id changed, as DateTime ticks in text, the same format as
        // EnergyStartTime.
        SaleStartTime = System.DateTime.Now.Ticks.ToString();
        PlayerPrefs.SetInt("saleid", saleid);
        PlayerPrefs.SetString("salestarttime", SaleStartTime);
    }
    //打折是否是第一次弹出
    public void set_popsaleflag()
    {
        popsaleflag = 0;
        PlayerPrefs.SetInt("popsaleflag", 0);
    }
    //折扣物品购买成功后处理
    public void ForSaleGive(int id)
    {
        // Id 12 grants armour 1, long weapon 1, 60 energy, 6000 coins, 130 diamonds and plane 2,
        // then sets sale id 2 if curgamelevel is at least 17, or sale id 1 otherwise. Any other id
        // grants the other bundle and sets sale id 3.
        if (id == 12)
        {
            unlock_armour(1);
            unlock_long(1);
            // AddEnergy does not cap at maxenergy, so this can push energy above the maximum.
            AddEnergy(60);
            AddMoney(6000);
            AddDiamond(130);
            // save_plane_lock returns early for a plane that is already unlocked, so a repeat
            // purchase still grants the currencies but changes no plane.
            save_plane_lock(2);
            if (curgamelevel >= 17)
                save_sale(2);
            else
                save_sale(1);
        }
        else
        {
            unlock_armour(4);
            unlock_gun(4);
            unlock_long(3);
            unlock_multiple(3);
            unlock_miss(0);
            save_plane_lock(5);
            save_sale(3);
        }
        // One of only two explicit PlayerPrefs.Save calls, so the purchase is written at once. The
        // UI refresh below needs MenuUIController.instance.
        PlayerPrefs.Save();
        MenuUIController.instance.mainui.sale_buyok(id);
        MenuUIController.instance.mainui.changePlane();
    }


//================
//关卡挑战功能模块
//================
    //读取挑战关卡信息
	public void readchall_hint()
	{
		if(chahintflag)
			return;
		
		chahintflag=true;
		for(int i=0;i<challengehint.Length;i++)
		{
			challengehint[i]=PlayerPrefs.GetInt("chalhint"+i,0);
		}
	}
	public void setchall_hint(int index)
	{
		// Each hint goes from 0 to 1 once, and a repeat call writes nothing. index must fall
		// within the 12 entries.
		if(challengehint[index]==1)
			return;
		
		challengehint[index]=1;
		
		PlayerPrefs.SetInt("chalhint"+index,1);
	}
	//读取宝箱信息
	public void readbox()
	{
		if(boxflag)
			return;

        haveboxnum = PlayerPrefs.GetInt("haveboxnum", 0);
        allopenboxnum = PlayerPrefs.GetInt("allopenboxnum", 0);
        for (int i = 0; i < pieceflag.Length; i++)
        {
			pieceflag[i]=PlayerPrefs.GetInt("pieceflag"+i,0);
		}
		// The flag is set only after all box keys are loaded.
		boxflag=true;
	}
	//保存宝箱打开信息
	public void savebox(int num)
	{
        // A positive num adds boxes and a negative num opens them. With 1 box, savebox(-3) clamps
        // the count to 0 but still adds 3 to allopenboxnum; num 0 writes nothing.
        haveboxnum = haveboxnum + num;
        if (haveboxnum <= 0)
            haveboxnum = 0;
		if(num!=0)
        	PlayerPrefs.SetInt("haveboxnum",haveboxnum);
		if(num<0)
		{
			allopenboxnum=allopenboxnum-num;
			PlayerPrefs.SetInt("allopenboxnum",allopenboxnum);
		}
	}
	public void savepieceflag(int ind)
	{
		pieceflag[ind]=1;
		PlayerPrefs.SetInt("pieceflag"+ind,1);
	}

	//读取每日任务信息
	public void readdailytask()
	{
		if(dailyflag)
			return;
		
		dailyflag=true;
		// Daily counters are reset only when Platform.GetServerTime reports a value above 0;
		// otherwise the saved counters load whatever the day.
		if(Platform.GetServerTime()>0)
		{
			System.DateTime dt=System.DateTime.Now;
			// The day key uses the device's local date in the current culture's short format. Each
			// calendar day therefore gets its own daytasktime key, and a change of date format
			// also counts as a new day.
			string todayday=dt.ToShortDateString();
			int timeflag=PlayerPrefs.GetInt("daytasktime"+todayday,0);
			// 0 means no read has happened yet today, so all seven counters are zeroed and the day
			// is marked as seen.
			if(timeflag==0)
			{//上一次手机时间不等于这一次手机时间，当做新的一天
				for(int i=0;i<daytask_item.Length;i++)
				{
					daytask_item[i]=0;
					PlayerPrefs.SetInt("daytask"+i,0);
				}
				PlayerPrefs.SetInt("daytasktime"+todayday,1);
			}
			else
			{
				for(int i=0;i<daytask_item.Length;i++)
				{
					daytask_item[i]=PlayerPrefs.GetInt("daytask"+i,0);
				}
			}
		}
		else
		{
			for(int i=0;i<daytask_item.Length;i++)
			{
				daytask_item[i]=PlayerPrefs.GetInt("daytask"+i,0);
			}
		}
	}
	public int readdaytask_zero()
	{
		// Recounts slot 0 as the number of finished tasks in slots 1 to 6 and returns that number.
		// Slots 1 to 5 count as finished at -1 or at their finishNum target (3, 2, 3, 1, 20). For
		// example, slots {5, 1, 0, 1, 7} give 2, from slots 1 and 4.
		daytask_item[0]=0;
		for(int i=1;i<daytask_item.Length-1;i++)
		{
			if(daytask_item[i]==-1||daytask_item[i]>=finishNum[i])
			{
				daytask_item[0]+=1;
			}
		}
		// Slot 6 adds Time.time, the seconds since start-up that are not yet saved, to its stored
		// total. For example, 500 stored plus 120 seconds reaches the 600 target.
		if(daytask_item[6]==-1||daytask_item[6]+(int)Time.time>=finishNum[6])
		{
			daytask_item[0]+=1;
		}
		return daytask_item[0];
	}
	public void savedailytask(int index)
	{
		// A slot holding -1 is frozen; otherwise it counts up by one.
		if(daytask_item[index]==-1)
			return;
		
		daytask_item[index]+=1;
		PlayerPrefs.SetInt("daytask"+index,daytask_item[index]);
	}
	public void setdailytask(int index,int num)
	{
		// Writes only on change; it can also set -1, which freezes the slot for savedailytask and
		// adddailytask.
		if(daytask_item[index]!=num)
		{
			daytask_item[index]=num;
			PlayerPrefs.SetInt("daytask"+index,daytask_item[index]);
		}
	}
	public void adddailytask(int index,int num)
	{
		if(num==0||daytask_item[index]==-1)
			return;
		
		daytask_item[index]+=num;
		PlayerPrefs.SetInt("daytask"+index,daytask_item[index]);
	}

	//成就
	public void readachievement()
	{
		if(achiflag)
			return;
		
		achiflag=true;
		for(int i=0;i<ds_star_achi.Length;i++)
		{
			ds_star_achi[i]=PlayerPrefs.GetInt("star_achi"+i,0);
			ds_item_achi[i]=PlayerPrefs.GetInt("item_achi"+i,0);
		}
		// Item achievements 2, 3 and 4 start at 1 when nothing was saved. These raised values stay
		// in memory only until saveitemachi writes them.
		if(ds_item_achi[2]==0)
			ds_item_achi[2]=1;
		if(ds_item_achi[3]==0)
			ds_item_achi[3]=1;
		if(ds_item_achi[4]==0)
			ds_item_achi[4]=1;
	}
	public void savestarachi(int index)
	{
		// Raises the star achievement count by one, saves it, and reports the new count through
		// Platform.
		ds_star_achi[index]+=1;
		PlayerPrefs.SetInt("star_achi"+index,ds_star_achi[index]);
        Platform.flurryEvent_achievement(index, ds_star_achi[index]);
	}
	public void saveitemachi(int index,int num)
	{
		ds_item_achi[index]+=num;
		PlayerPrefs.SetInt("item_achi"+index,ds_item_achi[index]);
	}

	//读取碎片信息
	public void readpiece()
	{
		// No once-only flag, so every call reloads the counts from storage.
		for(int i=0;i<piecenum.Length;i++)
		{
			piecenum[i]=PlayerPrefs.GetInt("piecenum"+i,0);
		}
	}
	public void addpiece(int index,int num)
	{
		if(num==0)
			return;
		
		piecenum[index]+=num;
		PlayerPrefs.SetInt("piecenum"+index,piecenum[index]);
	}
	public bool DecPiece(int index,int num)
	{
		// Takes pieces only when enough are held; when it returns false nothing changes. With 5
		// pieces, DecPiece(i, 5) leaves 0 and returns true.
		if(piecenum[index]>=num)
		{
			piecenum[index]-=num;
			PlayerPrefs.SetInt("piecenum"+index,piecenum[index]);

			return true;
		}
		return false;
	}
	//读取商城信息初始化
	public void readStoreData()
	{
		if(storeflag)
			return;
		
		storeflag=true;
		for(int j=0;j<DS_Plane.Length;j++)
		{
			// Plane 0 defaults to unlocked and the rest to locked. Equipped armour, gun and long
			// weapons default to index 0, while multiple and miss default to -1, the same value
			// init_plane_weapon stores when no weapon fits.
			if(j==0)
				DS_Plane[j].islock=PlayerPrefs.GetInt("planelock"+j,0);
			else
				DS_Plane[j].islock=PlayerPrefs.GetInt("planelock"+j,1);
			
			DS_Plane[j].armourtype=PlayerPrefs.GetInt("armourtype"+j,0);
			DS_Plane[j].guntype=PlayerPrefs.GetInt("guntype"+j,0);
			DS_Plane[j].longtype=PlayerPrefs.GetInt("longtype"+j,0);
			DS_Plane[j].multipletype=PlayerPrefs.GetInt("multipletype"+j,-1);
			DS_Plane[j].misstype=PlayerPrefs.GetInt("misstype"+j,-1);
		}
		for(int i=0;i<armourlock.Length;i++)
		{
			// Only the first armour, gun and long weapon start unlocked; no multiple or miss
			// weapon does.
			if(i==0)
				armourlock[i].islock=PlayerPrefs.GetInt("armourlock"+i,0);
			else
				armourlock[i].islock=PlayerPrefs.GetInt("armourlock"+i,1);

			armourlock[i].curlv=PlayerPrefs.GetInt("armourlockcurlv"+i,0);
		}
		for(int i=0;i<gunlock.Length;i++)
		{
			if(i==0)
				gunlock[i].islock=PlayerPrefs.GetInt("gunlock"+i,0);
			else
				gunlock[i].islock=PlayerPrefs.GetInt("gunlock"+i,1);

			gunlock[i].curlv=PlayerPrefs.GetInt("gunlockcurlv"+i,0);
		}
		for(int i=0;i<longlock.Length;i++)
		{
			if(i==0)
				longlock[i].islock=PlayerPrefs.GetInt("longlock"+i,0);
			else
				longlock[i].islock=PlayerPrefs.GetInt("longlock"+i,1);
			
			longlock[i].curlv=PlayerPrefs.GetInt("longlockcurlv"+i,0);
		}
		for(int i=0;i<multiplelock.Length;i++)
		{
			multiplelock[i].islock=PlayerPrefs.GetInt("multiplelock"+i,1);
			multiplelock[i].curlv=PlayerPrefs.GetInt("multiplelockcurlv"+i,0);
		}
		for(int i=0;i<misslock.Length;i++)
		{
			misslock[i].islock=PlayerPrefs.GetInt("misslock"+i,1);
			
			misslock[i].curlv=PlayerPrefs.GetInt("misslockcurlv"+i,0);
		}
		for(int i=0;i<planehint.Length;i++)
		{
			planehint[i]=PlayerPrefs.GetInt("planehint"+i,1);
		}
		// Plane 0's hint is forced off in memory on every load.
		planehint[0]=0;
	}
	public void set_planehint(int num)
	{
		if(planehint[num]==1)
		{
			planehint[num]=0;
			PlayerPrefs.SetInt("planehint"+num,0);
		}
	}
	public bool getmultipleisunlock()
	{
		// Returns true as soon as any multiple weapon has islock 0; getmissisunlock works the same
		// way.
		for(int i=0;i<multiplelock.Length;i++)
		{
			if(multiplelock[i].islock==0)
				return true;
		}
		return false;
	}
	public bool getmissisunlock()
	{
		for(int i=0;i<misslock.Length;i++)
		{
			if(misslock[i].islock==0)
				return true;
		}
		return false;
	}
	//改变飞机锁住状态
	public void save_plane_lock(int index)
	{
		// Does nothing for a plane that is already unlocked, so the start-plane change,
		// auto-equip, achievement and event happen once per plane.
		if(DS_Plane[index].islock==0)
			return;
		
		DS_Plane[index].islock=0;
		PlayerPrefs.SetInt("planelock"+index,DS_Plane[index].islock);

		//设置为起始飞机
		savestartplane(index);
		// Equips after the unlock, so the plane gets the best currently unlocked weapons its level
		// allows.
		init_plane_weapon(index);
		// Achievement slot 2 counts unlocked planes; readachievement starts it at 1.
		saveitemachi(2,1);//访问一个新的飞机成就
	    //记录飞机全部解锁时间
        Platform.flurryEvent_plane(index);
	}
	/// <summary>
	/// 保存飞机武器信息
	/// </summary>
	/// <param name="planeid">Planeid.</param>
	public void init_plane_weapon(int planeid)
	{
		// Needs MenuDataController.instance, with data rows at least as long as each lock array.
		// For each weapon kind it keeps the highest index that is unlocked and whose planelevel is
		// at most the plane's level, or -1 if none fits. For example, with armour 0 and 3 unlocked
		// at planelevels 1 and 4, a level 3 plane gets armour 0.
		int level=MenuDataController.instance.PlaneData[planeid].level;

		int savenum=-1;
		for(int i=0;i<armourlock.Length;i++)
		{
			if(armourlock[i].islock==0)
			{
				if(MenuDataController.instance.ArmourData[i].planelevel<=level)
				{
					savenum=i;
				}
			}
		}
		save_plane_armour(planeid,savenum);
		
		savenum=-1;
		for(int i=0;i<gunlock.Length;i++)
		{
			if(gunlock[i].islock==0)
			{
				if(MenuDataController.instance.MachineGunData[i].planelevel<=level)
				{
					savenum=i;
				}
			}
		}
		save_plane_gun(planeid,savenum);
		
		savenum=-1;
		for(int i=0;i<longlock.Length;i++)
		{
			if(longlock[i].islock==0)
			{
				if(MenuDataController.instance.longmissileData[i].planelevel<=level)
				{
					savenum=i;
				}
			}
		}
		save_plane_long(planeid,savenum);
		
		savenum=-1;
		for(int i=0;i<multiplelock.Length;i++)
		{
			if(multiplelock[i].islock==0)
			{
				if(MenuDataController.instance.MultipleData[i].planelevel<=level)
				{
					savenum=i;
				}
			}
		}
		save_plane_multiple(planeid,savenum);
		
		savenum=-1;
		for(int i=0;i<misslock.Length;i++)
		{
			if(misslock[i].islock==0)
			{
				if(MenuDataController.instance.YoudaodanData[i].planelevel<=level)
				{
					savenum=i;
				}
			}
		}
		save_plane_miss(planeid,savenum);
	}
	//保存飞机的升级武器状态
	public void save_plane_armour(int index,int equipednum)
	{
		// Writes only when the equipped index changes; the other four save_plane methods follow
		// the same pattern.
		if(DS_Plane[index].armourtype!=equipednum)
		{
			DS_Plane[index].armourtype=equipednum;
			PlayerPrefs.SetInt("armourtype"+index,equipednum);
		}
	}
	public void save_plane_gun(int index,int equipednum)
	{
		if(DS_Plane[index].guntype!=equipednum)
		{
			DS_Plane[index].guntype=equipednum;
			PlayerPrefs.SetInt("guntype"+index,equipednum);
		}
	}
	public void save_plane_long(int index,int equipednum)
	{
		if(DS_Plane[index].longtype!=equipednum)
		{
			DS_Plane[index].longtype=equipednum;
			PlayerPrefs.SetInt("longtype"+index,equipednum);
		}
	}
	public void save_plane_multiple(int index,int equipednum)
	{
		if(DS_Plane[index].multipletype!=equipednum)
		{
			DS_Plane[index].multipletype=equipednum;
			PlayerPrefs.SetInt("multipletype"+index,equipednum);
		}
	}
	public void save_plane_miss(int index,int equipednum)
	{
		if(DS_Plane[index].misstype!=equipednum)
		{
			DS_Plane[index].misstype=equipednum;
			PlayerPrefs.SetInt("misstype"+index,equipednum);
		}
	}
	//保存升级后的武器信息
	public void save_weapon_armour(int index,weaponlock wea)
	{
		// A weapon that was locked first reports an extra event with level -1, the same event
		// unlock_armour sends, and then reports the new level. The first argument is the weapon
		// kind: 0 to 4 for armour, gun, long, multiple and miss. The whole entry is replaced and
		// both keys are rewritten.
		if(armourlock[index].islock==1)
			Platform.flurryEvent_store(0,index,-1);
		Platform.flurryEvent_store(0,index,wea.curlv);
		
		armourlock[index]=wea;
		PlayerPrefs.SetInt("armourlock"+index,wea.islock);
		PlayerPrefs.SetInt("armourlockcurlv"+index,wea.curlv);
	}
	public void unlock_armour(int index)
	{
		if(armourlock[index].islock==0)
			return;

		// Unlocking leaves curlv as it was.
		armourlock[index].islock=0;//另外金币处理
		PlayerPrefs.SetInt("armourlock"+index,0);
		Platform.flurryEvent_store(0,index,-1);
	}
	public void save_weapon_gun(int index,weaponlock wea)
	{
		if(gunlock[index].islock==1)
			Platform.flurryEvent_store(1,index,-1);
		Platform.flurryEvent_store(1,index,wea.curlv);
		
		gunlock[index]=wea;
		PlayerPrefs.SetInt("gunlock"+index,wea.islock);
		PlayerPrefs.SetInt("gunlockcurlv"+index,wea.curlv);
	}
	public void unlock_gun(int index)
	{
		// Unlike the other unlock methods, this one has no early return, so it writes and reports
		// the event even when the gun is already unlocked.
		gunlock[index].islock=0;//另外金币处理
		PlayerPrefs.SetInt("gunlock"+index,0);
		Platform.flurryEvent_store(1,index,-1);
	}
	public void save_weapon_long(int index,weaponlock wea)
	{
		if(longlock[index].islock==1)
			Platform.flurryEvent_store(2,index,-1);
		Platform.flurryEvent_store(2,index,wea.curlv);
		
		longlock[index]=wea;
		PlayerPrefs.SetInt("longlock"+index,wea.islock);
		PlayerPrefs.SetInt("longlockcurlv"+index,wea.curlv);
	}
	public void unlock_long(int index)
	{
		if(longlock[index].islock==0)
			return;

		longlock[index].islock=0;//另外金币处理
		PlayerPrefs.SetInt("longlock"+index,0);
		Platform.flurryEvent_store(2,index,-1);
	}
	public void save_weapon_multiple(int index,weaponlock wea)
	{
		if(multiplelock[index].islock==1)
			Platform.flurryEvent_store(3,index,-1);
		Platform.flurryEvent_store(3,index,wea.curlv);
		
		multiplelock[index]=wea;
		PlayerPrefs.SetInt("multiplelock"+index,wea.islock);
		PlayerPrefs.SetInt("multiplelockcurlv"+index,wea.curlv);
	}
	public void unlock_multiple(int index)
	{
		if(multiplelock[index].islock==0)
			return;

		multiplelock[index].islock=0;//另外金币处理
		PlayerPrefs.SetInt("multiplelock"+index,0);
		Platform.flurryEvent_store(3,index,-1);
	}
	//免费2级散列弹
	public void save_multiple_bonus()
	{
		// Unlocks multiple weapon 1 without checking its state, so it writes and reports on every
		// call.
		multiplelock[1].islock=0;//另外金币处理
		PlayerPrefs.SetInt("multiplelock"+1,0);
		Platform.flurryEvent_store(3,1,-1);
	}
	public void save_weapon_miss(int index,weaponlock wea)
	{
		if(misslock[index].islock==1)
			Platform.flurryEvent_store(4,index,-1);
		Platform.flurryEvent_store(4,index,wea.curlv);
		
		misslock[index]=wea;
		PlayerPrefs.SetInt("misslock"+index,wea.islock);
		PlayerPrefs.SetInt("misslockcurlv"+index,wea.curlv);
	}
	public void unlock_miss(int index)
	{
		if(misslock[index].islock==0)
			return;

		misslock[index].islock=0;//另外金币处理
		PlayerPrefs.SetInt("misslock"+index,0);
		Platform.flurryEvent_store(4,index,-1);
	}
	public void readChallenge()
	{
		if(challengeflag)
			return;
		
		challengeflag=true;
		for(int i=0;i<DS_Challenge.Length;i++)
		{
			// Challenge times without a key come back as GetString's default; the count for each
			// challenge defaults to 3.
			DS_Challenge[i].challengetime=PlayerPrefs.GetString("challengetime"+i);
			DS_Challenge[i].challengenum=PlayerPrefs.GetInt("challengenum"+i,3);
		}
	}
	public void saveChallenge(int num,DateSave_Challenge ds)
	{
		// Replaces the whole entry and rewrites both of its keys.
		DS_Challenge[num]=ds;
		PlayerPrefs.SetString("challengetime"+num,DS_Challenge[num].challengetime);
		PlayerPrefs.SetInt("challengenum"+num,DS_Challenge[num].challengenum);
	}
	public void Addbox(int num)
	{
        // Loads the box data first, so the addition starts from the saved count rather than 0.
        // Unlike savebox, it does not clamp or touch allopenboxnum.
        readbox();
		haveboxnum=haveboxnum+num;
		PlayerPrefs.SetInt("haveboxnum",haveboxnum);
	}
	//提高金币
	public void AddMoney(int num,bool late=false)
	{
		// No cap or sign check here; late is passed through to the top-bar refresh.
		allmoney=allmoney+num;
		PlayerPrefs.SetInt("coin",allmoney);
		MenuUIController.instance.uplineui.infoUpdate(late);
	}
	//提高钻石
	public void AddDiamond(int num,bool late=false)
	{
		alldiamond=alldiamond+num;
		PlayerPrefs.SetInt("diamond",alldiamond);
		MenuUIController.instance.uplineui.infoUpdate(late);
	}
	public void AddEnergy(int num,bool late=false)
	{
		allenergy=allenergy+num;
		PlayerPrefs.SetInt("energy",allenergy);
		MenuUIController.instance.uplineui.infoUpdate(late);
	}
	public bool recoverEnergy(int num)
	{
		// num 0 returns false without writing. Otherwise it returns true once energy reaches
		// maxenergy, clamping it there. For example, 28 of 30 plus 5 gives 30 and true.
		if(num==0)
			return false;
		allenergy=allenergy+num;
		if(allenergy>=maxenergy)
		{
			allenergy=maxenergy;
			PlayerPrefs.SetInt("energy",allenergy);
			MenuUIController.instance.updateenergy();
			return true;
		}
		else
		{
			PlayerPrefs.SetInt("energy",allenergy);
			MenuUIController.instance.updateenergy();
			return false;
		}
	}

	public void SetMaxenergy(int num,bool late=false)
	{
		// Restarts the recovery clock only when energy is full now but below the raised maximum.
		// For example, 30 of 30 plus 5 gives 30 < 35, so a new start time is written. Each call
		// also counts one more purchase in energylimittimes.
		if(allenergy>=maxenergy&&allenergy<maxenergy+num)
		{//进入购买回复状态
			EnergyStartTime=System.DateTime.Now.Ticks.ToString();
			PlayerPrefs.SetString("energystarttime",EnergyStartTime);
		}
		maxenergy=maxenergy+num;
		energylimittimes=energylimittimes+1;
		PlayerPrefs.SetInt("maxenergy",maxenergy);
		PlayerPrefs.SetInt("energylimittimes",energylimittimes);
		MenuUIController.instance.uplineui.infoUpdate(late);
	}
	public void SetEnergyStarttime(string time)
	{
		EnergyStartTime=time;
		PlayerPrefs.SetString("energystarttime",EnergyStartTime);
	}
	//消费金币
	public bool DecMoney(int num)
	{
		// On false, nothing changes and the UI is not refreshed; DecDiamond works the same way.
		if(allmoney>=num)
		{
			allmoney=allmoney-num;
			PlayerPrefs.SetInt("coin",allmoney);
			MenuUIController.instance.uplineui.infoUpdate(false);
			return true;
		}
		else
		{
			return false;
		}
	}
	//消费钻石
	public bool DecDiamond(int num)
	{
		if(alldiamond>=num)
		{
			alldiamond=alldiamond-num;
			PlayerPrefs.SetInt("diamond",alldiamond);
			MenuUIController.instance.uplineui.infoUpdate(false);
			return true;
		}
		else
		{
			return false;
		}
	}
	//消费体力
	public bool DecEnergy(int num)
	{
		if(allenergy>=num)
		{
			// Starts the recovery clock only when this spend takes energy from at or above max to
			// below it. For example, 30 of 30 minus 6 starts it, while 20 of 30 minus 6 does not.
			if(allenergy>=maxenergy&&allenergy-num<maxenergy)
			{//进入自动回复状态
				EnergyStartTime=System.DateTime.Now.Ticks.ToString();
				PlayerPrefs.SetString("energystarttime",EnergyStartTime);
			}
			allenergy=allenergy-num;
			PlayerPrefs.SetInt("energy",allenergy);
			MenuUIController.instance.uplineui.infoUpdate(false);
			return true;
		}
		else
		{
			return false;
		}
	}
	//读取所有关关卡的信息
	public void readAllLevel()
	{
		if(alllevelflag)
			return;
		
		alllevelflag=true;
		curgamelevel=PlayerPrefs.GetInt("curlevel",0);
		nextlevel=PlayerPrefs.GetInt("nextlevel",0);
		
		for(int i=0;i<biglevelinfo.Length;i++)
		{
			biglevelinfo[i]=PlayerPrefs.GetInt("biglevel"+i,0);
		}
		
		for(int i=0;i<levelstar.Length;i++)
		{
			// The levelstar and levelbox keys have no default, so a missing key reads as 0.
			levelstar[i]=PlayerPrefs.GetInt("levelstar"+i);
		}
		for(int i=0;i<levelboxinfo.Length;i++)
		{
			levelboxinfo[i]=PlayerPrefs.GetInt("levelbox"+i);
		}

		// Each biglevelinfo value keeps an unlock part in its millions and the stars below that.
		// Big level 0 gets the millions part if it has none.
		if(biglevelinfo[0]/1000000==0)
		{//补解锁第一关卡
			biglevelinfo[0]+=1000000;
			setlevel(0,biglevelinfo[0]);
		}
		// curgamelevel/6 picks the big level, at six levels each. For example, level 13 maps to
		// big level 2, which is unlocked here once the star total reaches that big level's
		// maxstar.
		if(biglevelinfo[curgamelevel/6]/1000000==0)
		{//补解锁
			if(GetAllstar()>=MenuDataController.instance.levellockinfo[curgamelevel/6].maxstar)
			{
				biglevelinfo[curgamelevel/6]+=1000000;
				setlevel(curgamelevel/6,biglevelinfo[curgamelevel/6]);
			}
		}
	}
	//设置宝箱是否打开
	public void setlevelbox(int index)
	{
		if(levelboxinfo[index]!=1)
		{
			levelboxinfo[index]=1;
			PlayerPrefs.SetInt("levelbox"+index,1);
		}
	}

	public void setlevel(int levelindex,int val)
	{
		biglevelinfo[levelindex] = val;
		PlayerPrefs.SetInt("biglevel"+levelindex,val);
	}
	public int GetAllstar()
	{
		int k=0;
		for(int i=0;i<biglevelinfo.Length;i++)
		{
			k= k + callevel_star(biglevelinfo[i]);
		}
		return k;
	}
	public void Setlevelunlock()
	{
		{
			// Adds 1000000 without checking, so each call raises the millions part again;
			// readAllLevel checks the part first.
			biglevelinfo[curgamelevel/6]+=1000000;
			setlevel(curgamelevel/6,biglevelinfo[curgamelevel/6]);
		}
	}
	public int getlevel_star(int lv_ind)
	{
		return callevel_star(biglevelinfo[lv_ind]);
	}
	public int callevel_star(int num)
	{
		// Drops the millions part, then sums the remaining decimal digits. For example, 1000321
		// leaves 321, giving 3+2+1 = 6; a remainder below 10 is returned as it is.
		num=num%1000000;
		if(num<10)
			return num;
		else
		{
			int k=0;
			while(num>0)
			{
				k+=num%10;
				num=num/10;
			}
			return k;
		}
	}

	public expdata GetExp()
	{
		int all = allexp;
		expdata exp = new expdata();
		exp.allexp=all;
		exp.level = 0;
		int level = 0;
		// Walks playerExp from the start and subtracts each threshold the remaining exp still
		// covers; it does not stop at the first one it cannot cover. With allexp 500: 500-160 =
		// 340, then 340-307 = 33, and nothing later fits. So level is 2, exp.level is 3, curexp is
		// 33 and maxexp is 1010, with rankname[2] as the name and rankname[3] next.
		for (int i = 0; i < playerExp.Length; i++)
		{
			if (all - playerExp[i] >= 0)
			{
				all = all - playerExp[i];
				level = i + 1;
			}
		}
		exp.level = level+1;
		exp.name = rankname[level];
		exp.curexp = all;
		// rankname has one entry more than playerExp, so rankname[level] stays in range even at
		// level 18, the top rank, where there is no next target.
		if (level >= playerExp.Length)
		{
			exp.maxexp=0;
			exp.nextname=null;
		}
		else
		{
			exp.maxexp = playerExp[level];
			exp.nextname = rankname[level + 1];
		}
		return exp;
	}

	public void SetExp()
	{
		int all = allexp;
		int level = 0;
		// Finds the level the same way as GetExp, then sets allexp to the sum of thresholds up to
		// and including that level, plus one. For example, 500 gives 160+307+1010+1 = 1478, which
		// GetExp reads as exp.level 4 with curexp 1. At the top rank the level is clamped to the
		// last entry.
		for (int i = 0; i < playerExp.Length; i++)
		{
			if (all - playerExp[i] >= 0)
			{
				all = all - playerExp[i];
				level = i + 1;
			}
		}
		all = 0;
		if (level >= playerExp.Length)
			level = playerExp.Length - 1;
		for (int i = 0; i < level + 1; i++)
		{
			all = all + playerExp[i];
		}
		all = all + 1;
		allexp = all;
		PlayerPrefs.SetInt("exp", allexp);
	}
	
	public string getplayername(int nameindex)
	{
		// nameindex must lie from 0 to 18.
		return rankname[nameindex];
	}

	public List<int> GetUnlockPlane()
	{
		List<int> k = new List<int>();
		// Returns the indexes of unlocked planes in ascending order.
		for (int i = 0; i < DS_Plane.Length; i++)
		{
			if (DS_Plane[i].islock == 0)
				k.Add(i);
		}
		return k;
	}
	//返回当前体力值/最大体力的比，用于图悲旋转角度
	public float GetEnergyrota()
	{
		// Float division: with maxenergy 0 it gives infinity or NaN instead of throwing, and it
		// can exceed 1 because AddEnergy does not cap.
		return (float)allenergy / maxenergy;
	}
	//清空玩家信息数据
	public void DelAll()
	{
		// Removes every PlayerPrefs key, not only the ones written here, and leaves in-memory
		// fields and read flags as they are.
		PlayerPrefs.DeleteAll();
	}
	//返回减少了的最大体力值
	public int GetDelEnergy()
	{
		// Negative when energy is above the maximum, which the notification check below rules out
		// with deltaenergy > 0.
		return maxenergy - allenergy;
	}
	//设置免费金币
	public void Setfirstmoregame()
	{
		firstshowgame=1;
		PlayerPrefs.SetInt("firstshowgame",1);
	}
	public int getlevel_first(int lv)//获得关卡第一次
	{
		// Returns 1 until SetLevel_first stores 0 for that level.
		return PlayerPrefs.GetInt("levelfirst_start"+lv,1);
	}
	public void SetLevel_first(int lv)//设置关卡第一次
	{
		PlayerPrefs.SetInt("levelfirst_start"+lv,0);
	}

	void OnDestroy()
	{
		if(instance==this)
		{
			instance=null;
		}
		
	}

	void OnApplicationQuit()
	{
		// Adds the seconds since start-up to the play-time task; focus loss does not add them.
		adddailytask(6,(int)Time.time);//累计时间添加
		
		int deltaenergy = GetDelEnergy();
		// Notification 0 is scheduled only before 19:00. It uses entry 1 of Platform.notification
		// when the seconds left until 19:00 cover 300 seconds per missing energy point, and entry
		// 0 otherwise. For example, at 14:30:00 with 10 missing, 18000-1800 = 16200 ≥ 3000, so
		// entry 1 is used. Ids 1 to 6 are scheduled every time.
		if(System.DateTime.Now.Hour<19)
		{
			if((19-System.DateTime.Now.Hour)*60*60-System.DateTime.Now.Minute*60-System.DateTime.Now.Second>=deltaenergy*5*60&&deltaenergy>0)
			{
				Platform.setNotification(0,1,0,Platform.notification[1]);
			}
			else
			{
				Platform.setNotification(0,1,0,Platform.notification[0]);
			}
		}
		Platform.setNotification(1,1,0,Platform.notification[2]);
		Platform.setNotification(2,1,0,Platform.notification[2]);
		Platform.setNotification(3,1,0,Platform.notification[1]);
		Platform.setNotification(4,1,0,Platform.notification[3]);
		Platform.setNotification(5,1,0,Platform.notification[3]);
		Platform.setNotification(6,1,0,Platform.notification[3]);
	}
	
	/// <summary>
	/// Never reset once set, so after the first focus loss every later regain cancels
	/// notifications.
	/// </summary>
	private bool islostfocus=false;
	void OnApplicationFocus(bool isfocus)
	{
		// The first focus event at start-up cancels nothing, because no focus loss has happened
		// yet.
		if(isfocus)
		{
			if(islostfocus)
			{
				Platform.cancelAllNotification();
			}
		}
		else
		{
			islostfocus=true;
			
			// Flushes PlayerPrefs before scheduling, so pending changes are written while the app
			// is in the background.
			PlayerPrefs.Save();
			int deltaenergy = GetDelEnergy();
			if(System.DateTime.Now.Hour<19)
			{
				if((19-System.DateTime.Now.Hour)*60*60-System.DateTime.Now.Minute*60-System.DateTime.Now.Second>=deltaenergy*5*60&&deltaenergy>0)
				{
					Platform.setNotification(0,1,0,Platform.notification[1]);
				}
				else
				{
					Platform.setNotification(0,1,0,Platform.notification[0]);
				}
			}
			Platform.setNotification(1,1,0,Platform.notification[2]);
			Platform.setNotification(2,1,0,Platform.notification[2]);
			Platform.setNotification(3,1,0,Platform.notification[1]);
			Platform.setNotification(4,1,0,Platform.notification[3]);
			Platform.setNotification(5,1,0,Platform.notification[3]);
			Platform.setNotification(6,1,0,Platform.notification[3]);
		}
	}
    public void VideoCallBackGem()
    {
        Debug.Log("JDOE-----VideoCallBackGem");
        // Grants 5 diamonds, then passes the same amount to the reward dialog; VideoCallBackCoin
        // does the same with 500 coins and true.
        AddDiamond(5);
        Adunion4Unity.Instance.ShowVideoRewardDlg(5, false);

    }

    public void VideoCallBackCoin()
    {
        Debug.Log("JDOE-----VideoCallBackCoin");
        AddMoney(500);
        Adunion4Unity.Instance.ShowVideoRewardDlg(500, true);
    }
}
//玩家升级属性类
public class expdata
{
	/// <summary>
	/// Filled only by GetExp. allexp is the total, curexp what remains after the reached
	/// thresholds, and maxexp the next threshold, or 0 with nextname null at the top rank.
	/// </summary>
	public int allexp;
	public int level;
	public string name;

	public int curexp;
	public int maxexp;
	public string nextname;
}
