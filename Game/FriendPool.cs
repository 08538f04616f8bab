/*
 * Spawns friendly planes from planetemplate. Each gets TypeIndex indexbase plus its list position
 * and a matching planefightinfo at the same index. Attributes are built per plane: the name index
 * cycles fri_names, and speed, health and weapon cycle GameData.aiplanes. Planes launch in pairs
 * beside the player. In team mode, Update relaunches hidden dead planes through
 * AIController.takeoff_again.
 */
using UnityEngine;
using System.Collections.Generic;

//友方飞机的池子：每局按模板放出，记录战绩
public class FriendPool : MonoInstance<FriendPool>
{
	public const int indexbase=2000;

	public AI_plane planetemplate;
	public List<AI_plane> planes=new List<AI_plane>();
	public List<planefightinfo> infos=new List<planefightinfo>();

	public List<planefightinfo> GetFightInfo()
	{
		return new List<planefightinfo>(infos);
	}

	//放出 count 架友机，名字轮流取 fri_names，属性取 aiplanes
	public void spawnplanes(int count)
	{
		Attribute[] atts=GameData.Load().aiplanes;
		for(int k=0;k<count;k++)
		{
			GameObject go=(GameObject)Instantiate(planetemplate.gameObject);
			go.transform.parent=transform;
			go.name=planetemplate.name+planes.Count;
			AI_plane plane=go.GetComponent<AI_plane>();
			int i=planes.Count;
			Attribute att=new Attribute();
			att.planeindex=i%GlobalInf.fri_names.Length;
			att.maxspeed=atts[i%atts.Length].maxspeed;
			att.curhealatt=atts[i%atts.Length].curhealatt;
			// This is the template's WeaponAtt object, not a copy, so friends that use the same
			// atts slot share it.
			att.curweapon=atts[i%atts.Length].curweapon;
			planefightinfo info=new planefightinfo();
			info.planeindex=att.planeindex;
			info.selfinfo=new fightinfo();
			planes.Add(plane);
			infos.Add(info);
			plane.TypeIndex=indexbase+i;
			plane.init_info(att);
			takeoff(plane);
		}
	}

	//在玩家两侧起飞，和玩家同向
	void takeoff(AI_plane plane)
	{
		Transform player=plane_smothfollow.instance.plane_body;
		int i=plane.TypeIndex-indexbase;
		// Index 0 starts 100 to the player's right, 1 starts 100 to the left, 2 starts 200 right
		// and 3 starts 200 left, all 50 behind the player.
		Vector3 bpos=player.position+player.right*(i%2==0?1:-1)*(i/2+1)*100-player.forward*50;
		plane.take_off(bpos,bpos+player.forward*100);
	}

	public int alivenum()
	{
		int num=0;
		for(int i=0;i<planes.Count;i++)
		{
			if(!planes[i].isdie)
			{
				num++;
			}
		}
		return num;
	}

	void Update()
	{
		// Team planes take off again 3 s after they vanish.
		if(GlobalInf.gamemode!=GlobalInf.GameMode.team)
		{
			return;
		}
		AIController.takeoff_again(planes,takeoff);
	}
}
