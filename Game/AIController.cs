/*
 * Shared state and behaviour for enemy planes, friendly planes and buildings: health, the current
 * target and death timing. hurt passes damage to HealthControl and lets changeHP set isdie. On the
 * killing hit it sends the shooter and victim indices to AIPool.countkill. findTarget picks the
 * nearest hostile plane and falls back to the player's plane. After death, diedfun adds frame time
 * to diedtime, plays the explosion at 4 s and deactivates the object at 6 s. takeoff_again keeps
 * counting on deactivated planes and relaunches them once diedtime passes 9.
 */
using UnityEngine;
using System.Collections.Generic;

//AI飞机和建筑的基类：血量、目标、死亡
public class AIController : MonoBehaviour
{
	public bool isinit;
	public bool isdie;
	[HideInInspector]
	public Transform m_transform;
	public Transform bodyself;
	[HideInInspector]
	public Transform effectpoint;
	[HideInInspector]
	public Transform maincam;
	[HideInInspector]
	public Transform lowhpsmoke;
	[HideInInspector]
	public Transform explosionobj;
	//在池中的编号：敌机 0..，建筑 AIPool.buildingbase..，友机 FriendPool.indexbase..；玩家为 -1
	public int TypeIndex;
	[HideInInspector]
	public Attribute Cur_att;
	public HealthControl health_con;
	public float AIspeed;
	public float FightDistance;
	[HideInInspector]
	public Transform targetTrans;
	[HideInInspector]
	public AIController targetAI;
	[HideInInspector]
	public AIController targetFri;
	public float targettime;
	[HideInInspector]
	public Transform playertra;
	public float playerbulletspeed;
	public bool ismissileaim;
	//正在追踪自己的导弹
	[HideInInspector]
	public List<missilemove> curaimmissilelist;
	public float diedtime;

	public virtual void Reset_AI()
	{
		isdie=false;
		diedtime=0;
		targetTrans=null;
		targetAI=null;
		targetFri=null;
		targettime=0;
		ismissileaim=false;
		// A clone would share the template's list, so each life gets its own.
		curaimmissilelist=new List<missilemove>();
	}

	//血量变化后刷新状态：没血就死亡
	public virtual void changeHP()
	{
		isdie=health_con.curhp<=0;
	}

	//被击中：扣血，死亡时记下击杀和阵亡
	public void hurt(int damage,int shooter)
	{
		// A hit on an AI that is already dead returns here, so a kill is counted only on the hit
		// that brings curhp to zero.
		if(isdie)
		{
			return;
		}
		health_con.hurt(damage);
		changeHP();
		if(isdie)
		{
			// Restarting diedtime at the moment of death is what makes diedfun's 4 s explosion and
			// 6 s hide count from this hit.
			diedtime=0;
			AIPool.instance.countkill(shooter,TypeIndex);
		}
	}

	//找最近的敌方目标：友机打敌机；敌机打玩家和友机，自由混战时打玩家和其他敌机
	public virtual void findTarget()
	{
		bool isfriend=TypeIndex>=FriendPool.indexbase;
		plane_smothfollow player=plane_smothfollow.instance;
		AIController best=null;
		float bestdis=float.MaxValue;
		// Enemies start with the player's distance as the bar to beat, so another plane is chosen
		// only if it is nearer than the player. Friends start from MaxValue instead.
		if(!isfriend && !player.isdie)
		{
			bestdis=Vector3.Distance(m_transform.position,player.plane_body.position);
		}
		// Friends, and any plane in free-for-all, scan AIPool's enemy planes. Enemies in the other
		// modes scan FriendPool's planes. Buildings are never candidates.
		List<AI_plane> others=isfriend||GlobalInf.isInternalInjury?AIPool.instance.planes:FriendPool.instance.planes;
		for(int i=0;i<others.Count;i++)
		{
			AI_plane p=others[i];
			// p==this drops the plane itself, which matters in free-for-all, where an enemy scans
			// its own list.
			if(p==this||p.isdie||!p.gameObject.active)
			{
				continue;
			}
			float dis=Vector3.Distance(m_transform.position,p.transform.position);
			if(dis<bestdis)
			{
				bestdis=dis;
				best=p;
			}
		}
		targetAI=null;
		targetFri=null;
		if(best==null)
		{
			// No one else to fight: keep flying at the player's plane.
			targetTrans=player.plane_body;
			return;
		}
		targetTrans=best.transform;
		// Outside free-for-all the pick goes to targetFri, whichever side is searching.
		if(GlobalInf.isInternalInjury)
		{
			targetAI=best;
		}
		else
		{
			targetFri=best;
		}
	}

	//死亡后计时：4秒爆炸，6秒后消失（组队和混战中由池子重新起飞）
	public virtual void diedfun()
	{
		diedtime+=Time.deltaTime;
		// The two-sided test is true only on the frame where diedtime crosses 4 (for example 3.99
		// to 4.01), so the explosion plays once.
		if(diedtime>4 && diedtime-Time.deltaTime<=4)
		{
			Effectobj effect=EffectPool.instance.GetEffectObj(EFFECTTYPE.explosion);
			effect.transform.position=effectpoint.position;
			effect.showeffect();
		}
		if(diedtime>6)
		{
			gameObject.SetActiveRecursively(false);
		}
	}

	//瞄准点：子弹飞到时自己将到达的位置
	public Vector3 CalcAimPos(Vector3 from,float speed)
	{
		// Lead time is distance over speed: 600 units at 1200 per second gives t=0.5, so the aim
		// point is 0.5*AIspeed ahead along the current forward.
		float t=Vector3.Distance(from,m_transform.position)/speed;
		return m_transform.position+m_transform.forward*AIspeed*t;
	}

	//团队战和混战：消失的飞机过 3 秒重新起飞（diedtime 从死亡算起，6 秒时消失）
	public static void takeoff_again(List<AI_plane> planes,System.Action<AI_plane> takeoff)
	{
		for(int i=0;i<planes.Count;i++)
		{
			if(planes[i].isdie && !planes[i].gameObject.active)
			{
				planes[i].diedtime+=Time.deltaTime;
				if(planes[i].diedtime>9)
				{
					// takeoff runs on every frame while the plane stays dead and inactive, so the
					// launch has to clear one of those for the calls to stop.
					takeoff(planes[i]);
				}
			}
		}
	}
}
