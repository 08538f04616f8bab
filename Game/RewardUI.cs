using UnityEngine;
//奖励界面：宝箱页和成就页
public class RewardUI : MonoBehaviour
{
	public GameObject[] pages;

	//page 0 宝箱，1 成就
	public void enable(int page)
	{
		NGUITools.SetActive(gameObject,true);
		for(int i=0;i<pages.Length;i++)
		{
			NGUITools.SetActive(pages[i],i == page);
		}
	}

	// A daily task is claimable when it is finished but not yet claimed (claimed ones hold -1):
	// readdaytask_zero counts both.
	public bool GetHintinfo()
	{
		MenuPlayerprefs mp = MenuPlayerprefs.instance;
		int claimed = 0;
		for(int i=1;i<mp.daytask_item.Length;i++)
		{
			if(mp.daytask_item[i] == -1)
			{
				claimed++;
			}
		}
		return mp.readdaytask_zero() > claimed;
	}
}
