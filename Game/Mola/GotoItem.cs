/*
 * Fills one source row: the label text comes from curlv and mode, with curlv -5 read as endless
 * whatever the mode, and the lock sprite shows when islock is set.
 */
using UnityEngine;

namespace Mola
{
	//碎片来源列表的一行：名字和锁
	public class GotoItem : MonoBehaviour
	{
		public UILabel namelabel;
		public UISprite lockflag;

		private string[] difficulty = new string[]{"Easy","Normal","Hard"};

		public void enable(gotoinfo info)
		{
			if(info.curlv == -5)
			{
				namelabel.text = "Endless Mode";
			}
			else if(info.mode == GlobalInf.GameMode.level)
			{
				// Six stages a chapter: curlv 7 gives Level 2-2.
				namelabel.text = "Level " + (info.curlv/6+1) + "-" + (info.curlv%6+1);
			}
			else if(info.mode == GlobalInf.GameMode.ffa)
			{
				namelabel.text = "Free-for-all " + difficulty[info.curlv];
			}
			else if(info.mode == GlobalInf.GameMode.team)
			{
				namelabel.text = "Team Battle " + difficulty[info.curlv];
			}
			else
			{
				namelabel.text = "Survival " + difficulty[info.curlv];
			}
			lockflag.enabled = info.islock;
		}
	}
}
