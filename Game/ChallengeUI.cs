/*
 * Challenge screen: enable marks a hint as seen, startchallenge stores the difficulty and launches
 * the chosen mode, and Gethintinfo returns the first hint still at 0.
 */
using UnityEngine;
//挑战界面
public class ChallengeUI : MonoBehaviour
{
	//打开时看过的挑战不再提示
	public void enable(int hintid)
	{
		NGUITools.SetActive(gameObject,true);
		if(hintid != -1)
		{
			MenuPlayerprefs.instance.setchall_hint(hintid);
		}
	}

	//点击挑战：混战、团队战或生存，difficulty 0-2
	public void startchallenge(GlobalInf.GameMode mode,int difficulty)
	{
		GlobalInf.challenge_mode = difficulty;
		// Challenges never run the first-play guide.
		GlobalInf.gamefirst = false;
		MenuUIController.instance.startgame(mode);
	}

	//还没看过的挑战编号，没有则 -1
	public int Gethintinfo()
	{
		for(int i=0;i<MenuPlayerprefs.instance.challengehint.Length;i++)
		{
			if(MenuPlayerprefs.instance.challengehint[i] == 0)
			{
				return i;
			}
		}
		return -1;
	}
}
