/*
 * Game-scene store for the player's saved values. Awake loads money, diamonds, energy, experience
 * and the rating flag from PlayerPrefs, with defaults for keys not yet saved. Each add or save
 * method updates its field and writes the same key straight back. Pieces, achievements and daily
 * tasks load only when their read method is called. GetExp turns total experience into level, rank
 * name and progress. save_level_info packs stars as digits into one integer per six-level group
 * and moves the level pointers forward.
 */
using UnityEngine;
//游戏场景的存档：与 MenuPlayerprefs 同样的键，菜单读回游戏里得到的东西
public class GamePlayerprefs : MonoInstance<GamePlayerprefs>
{
	public int allmoney;
	public int alldiamond;
	public int allenergy;
	public int maxenergy;
	public int allexp;
	//0：还没弹过评分
	public int showrate;
	public int[] piecenum = new int[10];
	public int[] ds_item_achi = new int[18];
	public int[] daytask_item = new int[7];

	//与 MenuPlayerprefs 相同的升级经验和称号
	private int[] playerExp = { 160, 307, 1010, 1502, 1983, 3866, 4892, 5882, 6837, 10549, 15364, 13926, 15291, 16573, 22399, 19154, 20167, 21095 };
	private string[] rankname = { "Airman Basic", "Airman", "Airman First Class", "Senior Airman", "Staff Sergeant", "Technical Sergeant",
								"Master Sergeant", "Chief Master Sergeant", "Second Lieutenant", "First Lieutenant",
								"Captain", "Major", "Lieutenant Colonel", "Colonel", "Brigadier General", "Major General", "Lieutenant General",
								"General", "General of the Air Force" };

	protected override void Awake()
	{
		base.Awake();
		allmoney = PlayerPrefs.GetInt("coin",200);
		alldiamond = PlayerPrefs.GetInt("diamond",20);
		allenergy = PlayerPrefs.GetInt("energy",30);
		maxenergy = PlayerPrefs.GetInt("maxenergy",30);
		allexp = PlayerPrefs.GetInt("exp",0);
		showrate = PlayerPrefs.GetInt("showrate",0);
	}

	//exp 为 -1 时用存档的总经验；算法与 MenuPlayerprefs.GetExp 相同
	public expdata GetExp(int exp)
	{
		int all = exp == -1 ? allexp : exp;
		expdata data = new expdata();
		data.allexp = all;
		int level = 0;
		for (int i = 0; i < playerExp.Length; i++)
		{
			// With all=500, the loop pays 160, then 307, leaving 33, which is less than 1010. That
			// gives level 2, data.level 3, rankname[2], curexp 33 and maxexp 1010.
			if (all - playerExp[i] >= 0)
			{
				all = all - playerExp[i];
				level = i + 1;
			}
		}
		data.level = level + 1;
		data.name = rankname[level];
		data.curexp = all;
		// Past the last step, maxexp 0 and a null nextname mark the top rank.
		if (level >= playerExp.Length)
		{
			data.maxexp = 0;
			data.nextname = null;
		}
		else
		{
			data.maxexp = playerExp[level];
			data.nextname = rankname[level + 1];
		}
		return data;
	}

	public void add_exp(int num)
	{
		allexp += num;
		PlayerPrefs.SetInt("exp",allexp);
	}

	public void add_money(int num)
	{
		allmoney += num;
		PlayerPrefs.SetInt("coin",allmoney);
	}

	public void add_diamond(int num)
	{
		alldiamond += num;
		PlayerPrefs.SetInt("diamond",alldiamond);
	}

	//体力够才扣；从满体力降下来时开始回复计时（同菜单）
	public bool DecEnergy(int num)
	{
		if (allenergy < num)
			return false;
		// With max 30 and energy 30, spending 5 leaves 25, which is below 30, so the recovery
		// clock starts now. Spending from 28 leaves the clock that is already running alone.
		if (allenergy >= maxenergy && allenergy - num < maxenergy)
		{
			PlayerPrefs.SetString("energystarttime",System.DateTime.Now.Ticks.ToString());
		}
		allenergy -= num;
		PlayerPrefs.SetInt("energy",allenergy);
		return true;
	}

	public void readpiece()
	{
		for (int i = 0; i < piecenum.Length; i++)
		{
			piecenum[i] = PlayerPrefs.GetInt("piecenum"+i,0);
		}
	}

	public void addpiece(int index,int num)
	{
		piecenum[index] += num;
		PlayerPrefs.SetInt("piecenum"+index,piecenum[index]);
	}

	public void readachievement()
	{
		for (int i = 0; i < ds_item_achi.Length; i++)
		{
			ds_item_achi[i] = PlayerPrefs.GetInt("item_achi"+i,0);
		}
	}

	public void readdailytask()
	{
		for (int i = 0; i < daytask_item.Length; i++)
		{
			daytask_item[i] = PlayerPrefs.GetInt("daytask"+i,0);
		}
	}

	//-1 表示已完成领取，不再累计
	public void savedailytask(int index,int num)
	{
		if (daytask_item[index] == -1)
			return;
		daytask_item[index] += num;
		PlayerPrefs.SetInt("daytask"+index,daytask_item[index]);
	}

	//记录最好成绩（连杀、波数）
	public void saveitemachi(int index,int num)
	{
		if (num > ds_item_achi[index])
		{
			ds_item_achi[index] = num;
			PlayerPrefs.SetInt("item_achi"+index,num);
		}
	}

	//累计次数
	public void additemachi(int index,int num)
	{
		ds_item_achi[index] += num;
		PlayerPrefs.SetInt("item_achi"+index,ds_item_achi[index]);
	}

	//玩家本局击落数：成就0（击落总数）和每日任务5（今日击落）
	public void savefightinfo()
	{
		int kill = plane_smothfollow.instance.fightinfo.killnum_plane;
		additemachi(0,kill);
		savedailytask(5,kill);
	}

	public int readsurbestwave(int mode)
	{
		return PlayerPrefs.GetInt("surbestwave"+mode,0);
	}

	public void setsurbestwave(int mode,int wave)
	{
		// Only a higher wave replaces the stored best for that mode's key.
		if (wave > readsurbestwave(mode))
		{
			PlayerPrefs.SetInt("surbestwave"+mode,wave);
		}
	}

	/// <summary>
	/// Stars of GlobalInf.CurrentLevel in biglevel(level/6): one digit per level of the group (the
	/// first level in the units), the millions digit marks the group unlocked, as
	/// MenuPlayerprefs.callevel_star reads it. The best count is kept. Then the next level opens
	/// (nextlevel, curlevel); MenuPlayerprefs.readAllLevel unlocks its group by stars when the menu opens.
	/// </summary>
	public void save_level_info(bool[] stars)
	{
		int level = GlobalInf.CurrentLevel;
		int num = 0;
		for (int i = 0; i < stars.Length; i++)
		{
			if (stars[i])
				num++;
		}
		// unit is 10 to the power level%6: level 8 is slot 2 of group 1, so unit is 100.
		int unit = 1;
		for (int i = 0; i < level % 6; i++)
		{
			unit *= 10;
		}
		int info = PlayerPrefs.GetInt("biglevel"+level/6,0);
		// %1000000 drops the unlock digit, then /unit%10 reads this level's digit. Stored 1000120
		// for level 8 gives old 1, and three stars add 2*100, giving 1000320.
		int old = info % 1000000 / unit % 10;
		if (num > old)
		{
			// Adding the difference rewrites only this digit and keeps the unlock mark and the
			// other levels' digits.
			PlayerPrefs.SetInt("biglevel"+level/6,info + (num - old) * unit);
			PlayerPrefs.SetInt("levelstar"+level,num);
		}

		// Levels 46 and 47 both give next 47.
		int next = Mathf.Min(level + 1,47);
		PlayerPrefs.SetInt("nextlevel",next);
		// curlevel only moves forward: replaying an early level lowers nextlevel but not curlevel.
		if (next > PlayerPrefs.GetInt("curlevel",0))
		{
			PlayerPrefs.SetInt("curlevel",next);
		}
	}

	//菜单下次打开时弹一次打折
	public void set_popsaleflag()
	{
		PlayerPrefs.SetInt("popsaleflag",1);
	}

	public void setrate()
	{
		showrate = 1;
		PlayerPrefs.SetInt("showrate",1);
	}
}
