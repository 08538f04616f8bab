/*
 * Owns the enemy planes and buildings of a match and keeps one planefightinfo per enemy plane, at
 * the same index as in planes. spawnplanes reuses dead, hidden planes before cloning
 * planetemplate, and it hands out attributes in turn from GameData.aiplanes. TypeIndex ranges tie
 * the parts together: GetInfo uses them to pick a record, and ishostile uses them to decide sides,
 * which hitAI and aimtarget need to filter alltargets. In team and free-for-all modes, Update
 * passes hidden dead planes back to takeoff.
 */
using UnityEngine;
using System.Collections.Generic;

//敌方飞机和建筑的池子：每局按模板放出，记录战绩，判定击中
public class AIPool : MonoInstance<AIPool>
{
	/// <summary>
	/// Building TypeIndex values start here. GetInfo returns null from here up to
	/// FriendPool.indexbase, so buildings have no record.
	/// </summary>
	public const int buildingbase=1000;

	public AI_plane planetemplate;
	public BuildingAIController buildingtemplate;
	public List<AI_plane> planes=new List<AI_plane>();
	public List<BuildingAIController> buildings=new List<BuildingAIController>();
	private List<planefightinfo> infos=new List<planefightinfo>();
	/// <summary>
	/// Counts every spawn, reused slots included, so the attribute cycle carries on across calls.
	/// </summary>
	private int spawnnum;

	public List<planefightinfo> GetFightInfo()
	{
		// A new list holding the same record objects: callers can't change the pool's list, but
		// they do share its entries.
		return new List<planefightinfo>(infos);
	}

	//放出 count 架敌机，第 n 架用 aiplanes[n] 的属性；已消失的飞机先复用
	public void spawnplanes(int count)
	{
		Attribute[] atts=GameData.Load().aiplanes;
		for(int k=0;k<count;k++)
		{
			// A reused slot keeps its index i, so its TypeIndex and its infos record stay matched.
			int i=planes.FindIndex(p=>p.isdie && !p.gameObject.active);
			if(i<0)
			{
				GameObject go=(GameObject)Instantiate(planetemplate.gameObject);
				go.transform.parent=transform;
				go.name=planetemplate.name+planes.Count;
				planes.Add(go.GetComponent<AI_plane>());
				infos.Add(new planefightinfo());
				// infos grows together with planes, so planes.Count-1 is the slot of the record
				// just added.
				infos[planes.Count-1].selfinfo=new fightinfo();
				i=planes.Count-1;
			}
			// With 3 attribute sets, the fifth spawn overall (spawnnum 4) uses atts[1].
			Attribute att=atts[spawnnum%atts.Length];
			spawnnum++;
			infos[i].planeindex=att.planeindex;
			planes[i].TypeIndex=i;
			planes[i].init_info(att);
			takeoff(planes[i]);
		}
	}

	//从战场边上起飞，飞向中心
	void takeoff(AI_plane plane)
	{
		// Steps of 137.5 degrees spread launch points around the circle: index 0 at 0 degrees
		// (+z), index 1 at 137.5, index 2 at 275, all at 0.8 of flyrange_AI (1200 by default).
		float angle=plane.TypeIndex*137.5f*Mathf.Deg2Rad;
		Vector3 bpos=GlobalInf.centerpoint+new Vector3(Mathf.Sin(angle),0,Mathf.Cos(angle))*GlobalInf.flyrange_AI*0.8f;
		plane.take_off(bpos,GlobalInf.centerpoint);
	}

	//建筑放在战场中心四周的地面上
	public void spawnbuildings(int count)
	{
		Attribute[] atts=GameData.Load().aiplanes;
		for(int k=0;k<count;k++)
		{
			GameObject go=(GameObject)Instantiate(buildingtemplate.gameObject);
			go.transform.parent=transform;
			go.name=buildingtemplate.name+buildings.Count;
			// k=0..3 gives 45, 135, 225 and 315 degrees at half the AI range on the ground, and
			// from k=4 the spots repeat.
			float angle=(k*90+45)*Mathf.Deg2Rad;
			go.transform.position=new Vector3(GlobalInf.centerpoint.x+Mathf.Sin(angle)*GlobalInf.flyrange_AI*0.5f,0,GlobalInf.centerpoint.z+Mathf.Cos(angle)*GlobalInf.flyrange_AI*0.5f);
			BuildingAIController building=go.GetComponent<BuildingAIController>();
			building.TypeIndex=buildingbase+buildings.Count;
			building.Cur_att=atts[k%atts.Length];
			building.Reset_AI();
			buildings.Add(building);
			go.SetActiveRecursively(true);
		}
	}

	public int alivenum()
	{
		int num=0;
		foreach(AIController ai in alltargets())
		{
			// alltargets also yields friends, so the TypeIndex bound limits the count to enemy
			// planes and buildings.
			if(!ai.isdie && ai.TypeIndex<FriendPool.indexbase)
			{
				num++;
			}
		}
		return num;
	}

	void Update()
	{
		// Team and free-for-all planes take off again 3 s after they vanish.
		if(GlobalInf.gamemode!=GlobalInf.GameMode.team && GlobalInf.gamemode!=GlobalInf.GameMode.ffa)
		{
			return;
		}
		AIController.takeoff_again(planes,takeoff);
	}

	//击落：阵亡记给被击者，击落记给射手（建筑不算击落）
	public void countkill(int shooter,int victim)
	{
		fightinfo info=GetInfo(victim);
		if(info==null)
		{
			return;
		}
		// A building victim has already returned above, so a building's destruction adds no death,
		// no kill and no contikill.
		info.diednum++;
		info=GetInfo(shooter);
		if(info!=null)
		{
			info.killnum_plane++;
		}
		// A negative shooter is the player, so contikill grows only when the player destroys a
		// plane.
		if(shooter<0)
		{
			plane_smothfollow.instance.contikill++;
		}
	}

	fightinfo GetInfo(int index)
	{
		if(index<0)
		{
			return plane_smothfollow.instance.fightinfo;
		}
		// indexbase (2000) is tested before buildingbase (1000) because friend indices are also
		// above 1000.
		if(index>=FriendPool.indexbase)
		{
			return FriendPool.instance.infos[index-FriendPool.indexbase].selfinfo;
		}
		if(index>=buildingbase)
		{
			return null;
		}
		return infos[index].selfinfo;
	}

	//玩家和友机一方，对敌机和建筑一方；自由混战时人人为敌
	public static bool ishostile(int shooter,int victim)
	{
		if(shooter==victim)
		{
			return false;
		}
		if(GlobalInf.isInternalInjury)
		{
			return true;
		}
		// A side is true for the player (negative) or a friend, and the pair is hostile when the
		// sides differ. Player -1 against enemy 3 gives true != false, so hostile. Friend 2001
		// against the player gives true == true, so not hostile.
		return (shooter<0||shooter>=FriendPool.indexbase)!=(victim<0||victim>=FriendPool.indexbase);
	}

	//场上所有的AI：敌机、建筑、友机
	public IEnumerable<AIController> alltargets()
	{
		foreach(AI_plane plane in planes)
		{
			yield return plane;
		}
		foreach(BuildingAIController building in buildings)
		{
			yield return building;
		}
		foreach(AI_plane plane in FriendPool.instance.planes)
		{
			yield return plane;
		}
	}

	//从 from 飞到 to 的一发子弹碰到的第一个敌方AI
	public AIController hitAI(Vector3 from,Vector3 to,float radius,int shooter)
	{
		foreach(AIController ai in alltargets())
		{
			// The first match in alltargets order wins (enemy planes, then buildings, then
			// friends), not the nearest one.
			if(!ai.isdie && ai.gameObject.active && ishostile(shooter,ai.TypeIndex) && segdis(ai.transform.position,from,to)<radius)
			{
				return ai;
			}
		}
		return null;
	}

	//玩家瞄准圈里最近的敌方AI
	public AIController aimtarget(Vector3 from,Vector3 dir,float angle,float range)
	{
		AIController best=null;
		foreach(AIController ai in alltargets())
		{
			float dis=Vector3.Distance(from,ai.transform.position);
			// Shooter -1 is the player, so friends are skipped unless free-for-all makes everyone
			// hostile.
			if(!ai.isdie && ai.gameObject.active && ishostile(-1,ai.TypeIndex) && dis<range && Vector3.Angle(dir,ai.transform.position-from)<angle)
			{
				if(best==null||dis<Vector3.Distance(from,best.transform.position))
				{
					best=ai;
				}
			}
		}
		return best;
	}

	//点到线段的距离
	public static float segdis(Vector3 p,Vector3 a,Vector3 b)
	{
		Vector3 ab=b-a;
		// t projects p onto ab, clamped to the segment, and a zero-length segment measures from a.
		// a=(0,0,0), b=(10,0,0), p=(4,3,0) gives t=0.4 and distance 3.
		float t=ab.sqrMagnitude>0?Mathf.Clamp01(Vector3.Dot(p-a,ab)/ab.sqrMagnitude):0;
		return Vector3.Distance(p,a+ab*t);
	}
}
