/*
 * Shop screen that shows one page at a time: enable activates pages[page] and hides the others.
 */
using UnityEngine;
//商店界面：金币、钻石、体力页
public class ChargeUI : MonoBehaviour
{
	public GameObject[] pages;

	public void enable(int page)
	{
		NGUITools.SetActive(gameObject,true);
		for(int i=0;i<pages.Length;i++)
		{
			NGUITools.SetActive(pages[i],i == page);
		}
	}

	//购买成功后去广告
	public void setAdfree()
	{
		Platform.SetAdsFree();
	}
}
