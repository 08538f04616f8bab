/*
 * Reuses missiles: GetMissile returns the first inactive one or adds a new inactive child, the
 * caller sets targets and calls shot, which activates it, and finish deactivates it.
 */
using UnityEngine;
using System.Collections.Generic;

//导弹池：取一枚空闲导弹，没有就新建
public class NPCmissilepool : MonoInstance<NPCmissilepool>
{
	private List<missilemove> missiles=new List<missilemove>();

	public missilemove GetMissile()
	{
		for(int i=0;i<missiles.Count;i++)
		{
			if(!missiles[i].gameObject.active)
			{
				return missiles[i];
			}
		}
		missilemove missile=new GameObject("missile").AddComponent<missilemove>();
		missile.transform.parent=transform;
		NGUITools.SetActive(missile.gameObject,false);
		missiles.Add(missile);
		return missile;
	}
}
