/*
 * Activates only the model at index; an out-of-range index hides them all.
 */
using UnityEngine;
//主菜单展示的飞机模型
public class ShowController : MonoInstance<ShowController>
{
	public GameObject[] planes;

	public void showplane(int index)
	{
		for(int i=0;i<planes.Length;i++)
		{
			NGUITools.SetActive(planes[i],i == index);
		}
	}
}
