/*
 * Player plane state: Update fires pooled tracking bullets while fire is held, and hurt lowers
 * health and on death credits the killer and starts the death camera; in team or free-for-all,
 * relive restores health, speed and camera four seconds later.
 */
using UnityEngine;

//玩家的飞机：血量、战绩、机枪、死亡和复活
public class plane_smothfollow : MonoInstance<plane_smothfollow>
{
	public Transform plane_body;
	public Transform mainCam;
	//玩家子弹的速度
	public float machinespeed;
	public fightinfo fightinfo=new fightinfo();
	//上次死亡后的连续击落
	public int contikill;
	public bool isdie;
	public int curhp;
	public int maxhp;
	//开火的间隔、瞄准圈的角度和射程
	public float shotinterval=0.1f;
	public float aimangle=10f;
	public float aimrange=1500f;
	private float shottime;

	void Start()
	{
		maxhp=GlobalInf.CurPlayerAtt.curhealatt;
		curhp=maxhp;
	}

	void Update()
	{
		if(isdie||GlobalInf.gameover||!Joystick.isfire)
		{
			return;
		}
		// At 0.1 s this is ten shots a second while fire is held.
		shottime+=Time.deltaTime;
		if(shottime<shotinterval)
		{
			return;
		}
		shottime=0;
		//按住开火时朝瞄准圈里最近的敌人开枪，没有就朝正前方
		AIController target=AIPool.instance.aimtarget(plane_body.position,plane_body.forward,aimangle,aimrange);
		bulletmove bullet=NPCbulletpool.instance.GetBullet();
		bullet.transform.position=plane_body.position;
		bullet.targetAI=target;
		bullet.isplayerbullet=true;
		bullet.movespeed=machinespeed;
		// With no target, the bullet flies aimrange straight ahead.
		bullet.endpos=target!=null?target.CalcAimPos(plane_body.position,machinespeed):plane_body.position+plane_body.forward*aimrange;
		bullet.shot(GlobalInf.CurPlayerAtt.curweapon.machgun,GlobalInf.CurPlayerAtt.curweapon.machgun_pen,-1,true);
	}

	//敌人朝玩家开枪的瞄准点：子弹飞到时玩家将到达的位置
	public Vector3 playerAim(Vector3 from,float bulletspeed)
	{
		// Lead: 1000 away at bullet speed 2000 gives t 0.5, so at plane speed 300 the aim is 150
		// ahead.
		float t=Vector3.Distance(from,plane_body.position)/bulletspeed;
		return plane_body.position+plane_body.forward*PlaneMoveController.instance.speed*t;
	}

	public void hurt(int damage,int shooter)
	{
		if(isdie||GlobalInf.gameover)
		{
			return;
		}
		curhp-=damage;
		if(curhp>0)
		{
			return;
		}
		// Health stops at 0, and the death runs once, since later calls return early.
		curhp=0;
		isdie=true;
		contikill=0;
		// -1 is the player's index when counting the kill.
		AIPool.instance.countkill(shooter,-1);
		CameraChange.instance.cam.GetComponent<CamMove>().diedmove();
		// Team and free-for-all games go on: the player flies again 4 s later.
		if(GlobalInf.gamemode==GlobalInf.GameMode.team||GlobalInf.gamemode==GlobalInf.GameMode.ffa)
		{
			// relive is called by name, so renaming it breaks revival.
			Invoke("relive",4);
		}
	}

	//死亡镜头开始时：飞机停在原地爆炸
	public void set_speedpos()
	{
		PlaneMoveController.instance.speed=0;
		Effectobj effect=EffectPool.instance.GetEffectObj(EFFECTTYPE.explosion);
		effect.transform.position=plane_body.position;
		effect.showeffect();
	}

	void relive()
	{
		curhp=maxhp;
		isdie=false;
		PlaneMoveController.instance.resetspeed();
		CameraChange.instance.cam.GetComponent<CamMove>().reset();
	}

	public planefightinfo GetPlayerFightinfo()
	{
		planefightinfo info=new planefightinfo();
		info.planeindex=-1;
		// Shares the live fightinfo object, not a copy.
		info.selfinfo=fightinfo;
		return info;
	}
}
