/*
 * Menu-side view of GameData. Awake takes the plane, weapon and level-lock arrays. The piece
 * lookups find where a piece can be earned by scanning the levels and the challenge tables.
 * SetGlobalWeapon turns a plane's saved equipment into GlobalInf.CurPlayerAtt for the game scene.
 */
using UnityEngine;
using System.Collections.Generic;
using Mola;
//菜单场景的数据：飞机、武器、关卡解锁，来自 GameData（Resources/gamedata.json）
public class MenuDataController : MonoInstance<MenuDataController>
{
	public plane_buy[] PlaneData;
	public WeaponData[] ArmourData;
	public WeaponData[] MachineGunData;
	public WeaponData[] longmissileData;
	public WeaponData[] MultipleData;
	public WeaponData[] YoudaodanData;
	public LevelLockData[] levellockinfo;

	//飞机速度（每秒），与机库显示的一样
	private int[] planespeed = new int[]{160,172,176,180,186,188,192,194,198,200};

	protected override void Awake()
	{
		base.Awake();
		GameData gd = GameData.Load();
		PlaneData = gd.planes;
		ArmourData = gd.armour;
		MachineGunData = gd.machinegun;
		longmissileData = gd.longmissile;
		MultipleData = gd.multiple;
		YoudaodanData = gd.youdaodan;
		levellockinfo = gd.levellock;
	}

	public PieceData Getpiece(int id)
	{
		return GameData.Getpiece(id);
	}

	//掉落这个碎片的关卡；所在大关卡未解锁时 islock
	public List<gotoinfo> Getpiecelevel(int id)
	{
		List<gotoinfo> list = new List<gotoinfo>();
		GameLevel[] levels = GameData.Load().levels;
		for(int i=0;i<levels.Length;i++)
		{
			for(int j=0;j<levels[i].dropitem.Length;j++)
			{
				if(levels[i].dropitem[j].dropid == id)
				{
					gotoinfo info = new gotoinfo();
					info.curlv = i;
					// Same test as BattleUI.startlevel: six levels per group, and a zero millions
					// digit means the group is locked.
					info.islock = MenuPlayerprefs.instance.biglevelinfo[i/6]/1000000 == 0;
					list.Add(info);
					// The break lists a level once, even when several of its drops match.
					break;
				}
			}
		}
		return list;
	}

	//掉落这个碎片的挑战：混战、团队战、生存，每个难度一项
	public List<gotoinfo> Getpiecechallenge(int id)
	{
		List<gotoinfo> list = new List<gotoinfo>();
		GameData gd = GameData.Load();
		for(int i=0;i<gd.ffa.Length;i++)
		{
			if(gd.ffa[i].challdata.dropitem.dropid == id)
			{
				list.Add(challenge(GlobalInf.GameMode.ffa,i));
			}
		}
		for(int i=0;i<gd.tdm.Length;i++)
		{
			if(gd.tdm[i].challdata.dropitem.dropid == id)
			{
				list.Add(challenge(GlobalInf.GameMode.team,i));
			}
		}
		for(int i=0;i<gd.sur.Length;i++)
		{
			// Survival tables list pieces in piecelist rather than in one dropitem, so any match
			// counts.
			if(System.Array.IndexOf(gd.sur[i].piecelist,id) >= 0)
			{
				list.Add(challenge(GlobalInf.GameMode.survival,i));
			}
		}
		return list;
	}

	gotoinfo challenge(GlobalInf.GameMode mode,int difficulty)
	{
		gotoinfo info = new gotoinfo();
		info.mode = mode;
		// curlv carries the difficulty for challenges and the level index for levels.
		info.curlv = difficulty;
		return info;
	}

	//按飞机装备的武器设置玩家属性
	public void SetGlobalWeapon(int plane)
	{
		// Store data is reread first so DS_Plane holds the latest equipment.
		MenuPlayerprefs.instance.readStoreData();
		DataSave_Plane ds = MenuPlayerprefs.instance.DS_Plane[plane];
		// CurPlayerAtt is edited in place, so anything holding that object sees the new values.
		Attribute att = GlobalInf.CurPlayerAtt;
		att.planeindex = plane;
		// planespeed has ten entries, so plane must be 0 to 9 here.
		att.maxspeed = planespeed[plane];
		att.curhealatt = PlaneData[plane].hp;
		if(ds.armourtype >= 0)
		{
			// A plane hp of 100 with armour val 40 gives curhealatt 140.
			att.curhealatt += ArmourData[ds.armourtype].val;
		}
		// A fresh WeaponAtt drops the previous plane's weapons, and slots left unequipped keep
		// WeaponAtt's defaults.
		att.curweapon = new WeaponAtt();
		if(ds.guntype >= 0)
		{
			att.curweapon.machgun = MachineGunData[ds.guntype].val;
			att.curweapon.machgun_pen = MachineGunData[ds.guntype].pen;
		}
		if(ds.longtype >= 0)
		{
			att.curweapon.missile = longmissileData[ds.longtype].val;
			att.curweapon.missile_pen = longmissileData[ds.longtype].pen;
		}
		// Only whether a missile is equipped is kept, not its data.
		att.curweapon.havemiss = ds.misstype >= 0;
	}
}
