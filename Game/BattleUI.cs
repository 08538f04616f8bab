/*
 * Battle screen for the level groups. startlevel checks the group's unlock mark and spends energy,
 * records the level and whether it is the first guided play, then starts level mode.
 */
using UnityEngine;
//战斗（关卡大关）界面
public class BattleUI : MonoBehaviour
{
	//解锁大关的确认框
	public UIWidget confirmwi;

	public void enable()
	{
		NGUITools.SetActive(gameObject,true);
	}

	//点击关卡：大关未解锁不开始；体力不够打开体力界面；第一次玩第一关是引导关
	public void startlevel(int level)
	{
		MenuPlayerprefs mp = MenuPlayerprefs.instance;
		// Each group holds six levels and the millions digit of its entry is the unlock mark, so
		// level 8 checks group 1.
		if(mp.biglevelinfo[level/6]/1000000 == 0)
		{
			return;
		}
		if(!mp.DecEnergy(GameData.Load().levels[level].energy))
		{
			MenuUIController.instance.enable_chargeui(2);
			return;
		}
		GlobalInf.CurrentLevel = level;
		GlobalInf.gamefirst = level == 0 && mp.getlevel_first(0) == 1;
		if(GlobalInf.gamefirst)
		{
			mp.SetLevel_first(0);
		}
		MenuUIController.instance.startgame(GlobalInf.GameMode.level);
	}

	public void confirmClose()
	{
		confirmwi.alpha = 0;
		MenuBackController.instance.BackMenuUIstate();
	}
}
