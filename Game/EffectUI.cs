/*
 * clear deactivates each direct child of this layer.
 */
using UnityEngine;
//界面特效层：换界面时清掉
public class EffectUI : MonoBehaviour
{
	public void clear()
	{
		for(int i=0;i<transform.childCount;i++)
		{
			NGUITools.SetActive(transform.GetChild(i).gameObject,false);
		}
	}
}
