/*
 * Reuses bullets: GetBullet returns the first inactive one, or else makes, parents and deactivates
 * a new one, and the caller sets it up and calls shot to activate it.
 */
using UnityEngine;
using System.Collections.Generic;

//子弹池：取一颗空闲子弹，没有就新建
public class NPCbulletpool : MonoInstance<NPCbulletpool>
{
	private List<bulletmove> bullets=new List<bulletmove>();

	public bulletmove GetBullet()
	{
		for(int i=0;i<bullets.Count;i++)
		{
			if(!bullets[i].gameObject.active)
			{
				return bullets[i];
			}
		}
		bulletmove bullet=new GameObject("bullet").AddComponent<bulletmove>();
		bullet.transform.parent=transform;
		NGUITools.SetActive(bullet.gameObject,false);
		bullets.Add(bullet);
		return bullet;
	}
}
