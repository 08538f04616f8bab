/*
 * Flies an enemy plane each frame through a small state machine. Update handles scaling, death and
 * takeoff first, then finds a target if there is none or after 30 seconds on the same one. It then
 * runs the current state handler, which only picks curTargetPos and may switch state; movetotarget
 * then steers toward that point and checkyoudaodan may drop a decoy. init_plane does its work once
 * per instance and must run before init_info, which loads weapon and health values from an
 * Attribute; Reset_AI calls both in that order.
 */
using UnityEngine;
using System;
using LitJson;

/// <summary>
/// The state handlers, not Reset_AI, reset the scratch flags isavoid, repatrol, isguide,
/// haveshotmissile and bulletnum.
/// </summary>
public class AI_plane:AIController
{	//飞机AI的控制脚本
	public AIPLANESTATE CurAIState=AIPLANESTATE.flyto;//飞机AI的状态
	public Vector3 curTargetPos;//飞机AI移动的目的地
	/// <summary>
	/// A whole number from 160 to 179, drawn in each init_info; it caps the speed gained in
	/// avoidstate.
	/// </summary>
	private float maxspeed;
	/// <summary>
	/// Units per second squared: fightstate slows by it and avoidstate speeds up by it.
	/// </summary>
	private float accspeed=50;//加速度
	/// <summary>
	/// The speed floor that fightstate slows back to after an avoid boost.
	/// </summary>
	private float normalspeed;
	/// <summary>
	/// Copied from the player's bullet speed and also passed to the aim prediction, so lead matches
	/// the bullet's flight time.
	/// </summary>
	private float machineshotspeed;
	public Transform leftfire;
	public Transform rightfire;

	public int bullet_hurtdamage;
	public int bullet_penetrationVal;
	public int missile_hurtdamage;
	public int missile_penetrationVal;//飞机AI的武器初始数据

	public Transform youdaodan_point;//飞机AI释放诱导弹的位置


	public Vector3 tempdir;
	public float maxangleZ=45;//飞机AI往左右拐弯时的最大倾向角度
	public float curangleZ;


	//===============随机路线的参数，这个后台不配置是不行的================
	public Vector3 patrolpoint;
	/// <summary>
	/// Radius of the patrol circle around patrolpoint used by getRandomPoint.
	/// </summary>
	public float patroldis;
	private Vector3 tempcalpos;//计算的目标点中间变量
	private Vector3 tempcaldir;
	/// <summary>
	/// Kept between calls so each new patrol point moves 45 to 99 degrees further around the
	/// circle.
	/// </summary>
	private int calangle=0;
	//=========================================================================

	private bulletmove curbullet;
	private missilemove curmissile;
	private bool isexplo;
	/// <summary>
	/// Decoy cooldown flag; timeofyoudao counts up to 60 seconds before another decoy is allowed.
	/// </summary>
	private bool ishaveyoudaodan;
	private float timeofyoudao;
	public bool havemiss;
	public Vector3 playeraim;
	private bool isleftshot;
	private bool haveshotmissile;
	/// <summary>
	/// Bullets fired during the current pass through the 10 degree aiming cone; set back to 0 when
	/// the target leaves the cone.
	/// </summary>
	private int bulletnum;
	private int bullet_limit;
	/// <summary>
	/// isavoid means an avoid point has been chosen; repatrol blocks the arrival check in
	/// avoidstate until then.
	/// </summary>
	private bool isavoid;
	private bool repatrol;
	private Vector3 inversepos;
	private bool isguide;
	private Vector3 dirforward;
	public float rotatediss;
	private float curspeed;
	public bool ishavescale;

	
	void Start()
	{
		init_plane();
	}
	

	//这句函数是用于修改那些在场景中作为测试飞机，但是正式中那个飞机原先是没有的情况，这个用于正式运行，不影响测试
	//这个函数主要是用于初始化每个飞机的状态和出始化管理器
	public void init_plane()
	{
		// Start and every Reset_AI call this, so only the first call does anything.
		if(isinit)
		{
			return;
		}
		m_transform=transform;
		// The patrol centre is wherever the plane stands at its first initialisation.
		patrolpoint=m_transform.position;
		playertra=plane_smothfollow.instance.plane_body;
		playerbulletspeed=plane_smothfollow.instance.machinespeed;
		machineshotspeed=playerbulletspeed;//AI子弹和玩家子弹一样快
		curTargetPos=patrolpoint;
		maincam=plane_smothfollow.instance.mainCam;

		// Clears any bank left on the body model.
		bodyself.localRotation=Quaternion.Euler(0,0,0);


		isexplo=false;
		effectpoint=bodyself;
		lowhpsmoke=null;
		explosionobj=null;
		isinit=true;
	}

	public void init_info(Attribute curatt)
	{//初始化飞机的属性，属性是从AIPool.cs 这个脚本那边设定好了数据，统一由这个脚本来分发数据。从json那边读取数据直接用着设定
		isdie=false;
		CurAIState=AIPLANESTATE.flyto;
		Cur_att=curatt;
		AIspeed=curatt.maxspeed;
		normalspeed=curatt.maxspeed;
		maxspeed=UnityEngine.Random.Range(160,180);

		// The first wave gets fixed weak weapons, no decoys, and starts in guide rather than
		// flyto.
		if(GlobalInf.gamefirst)
		{
			bullet_hurtdamage=2;
			bullet_penetrationVal=10;
			missile_hurtdamage=4;
			missile_penetrationVal=10;//第一批飞机武器初始数据

			havemiss=false;

		
			health_con.set_heal(curatt.curhealatt);
			
			CurAIState=AIPLANESTATE.guide;
		}
		else
		{
			bullet_hurtdamage=curatt.curweapon.machgun;
			bullet_penetrationVal=curatt.curweapon.machgun_pen;
			missile_hurtdamage=curatt.curweapon.missile;
			missile_penetrationVal=curatt.curweapon.missile_pen;//真实运行时武器是这样获取的

			havemiss=curatt.curweapon.havemiss;

			health_con.set_heal(curatt.curhealatt);
		}






		// Only above Middle quality does scaleupdate run; otherwise the body is fixed at unit
		// scale.
		if(GlobalInf.CurrentQuality>GlobalInf.QualityKind.Middle)
		{
			ishavescale=true;
		}
		else
		{
			ishavescale=false;
			bodyself.localScale=new Vector3(1f,1f,1f);
		}



	}

	public override void Reset_AI()
	{//这个函数是每一局重置飞机的游戏状态，公共调用
		base.Reset_AI();
		init_plane();
		init_info(Cur_att);
		changeHP();

	}

	void Update()
	{//这个update是总体的飞机AI状态控制
		if(ishavescale)
		{
			scaleupdate();//飞机缩放位置
		}

		// A dead plane skips targeting, states and steering.
		if(isdie)
		{
			diedfun();
			diedmove();
			return;
		}

		// Returns early so states and steering wait until takeoff_update clears istakeoff.
		if(istakeoff)
		{//起飞中，所以先执行起飞动作
			takeoff_update();
			return;
		}

		if(targetTrans==null)
		{//这个是常规的错误纠正接口，避免飞机丢失目标后的处理，重新添加攻击目标
			findTarget();
			targettime=0;
			return;
		}
		else
		{
			targettime+=Time.deltaTime;
			// Even a live target is looked up again every 30 seconds, and that frame skips
			// movement.
			if(targettime>30)
			{
				findTarget();
				targettime=0;
				return;
			}
		}



		switch(CurAIState)
		{//AI的常规状态
			case AIPLANESTATE.patrol:
			patrolstate();
			break;
			case AIPLANESTATE.flyto:
			 flytostate();
			break;
			case AIPLANESTATE.fight:
			 fightstate();
			 break;
			case AIPLANESTATE.avoid:
			 avoidstate();
			 break;
			case AIPLANESTATE.guide:
			 guidestate();
			 break;
		}
	

		movetotarget();//飞机的移动和位移动作

		checkyoudaodan();
	}


	public void diedmove()
	{//飞机死亡后需要做的动作
		m_transform.Translate(0,0,AIspeed*Time.deltaTime);
		m_transform.rotation=Quaternion.Lerp(m_transform.rotation,Quaternion.Euler(85,0 ,0),Time.deltaTime*0.2f);//飞机头朝下俯冲
		bodyself.Rotate(0, 0, Time.deltaTime*70,Space.Self);//飞机绕着身体螺旋


		// diedtime is not advanced here, so the explosion fires the first frame it passes 4;
		// isexplo, cleared only in init_plane, keeps it to one trigger per plane.
		if(diedtime>4 && !isexplo)
		{//飞机死亡一段时间后再爆炸
			isexplo=true;
			if(explosionobj!=null)
			{
				explosionobj.gameObject.SetActiveRecursively(false);
				explosionobj.gameObject.SetActiveRecursively(true);
			}
		}
	}

	public void checkyoudaodan()
	{//释放诱导弹（干扰敌方的导弹）
		// Only planes given missiles by init_info drop decoys.
		if(!havemiss)
		{
			return;
		}
		if(ishaveyoudaodan)
		{
			timeofyoudao+=Time.deltaTime;
			if(timeofyoudao>60)
			{
				ishaveyoudaodan=false;
				timeofyoudao=0;
			}
		}

		// Each incoming missile within 100 units rolls Range(0,10), and only 8 or 9 pass (2 in
		// 10). A close missile also clears ismissileaim. A successful roll empties the list, which
		// ends the loop.
		if(ismissileaim&&!ishaveyoudaodan)
		{
			if(curaimmissilelist.Count>0)
			{
				for(int i=0;i<curaimmissilelist.Count;i++)
				{//行到导弹附近后概率释放诱导弹
					if(Vector3.Distance(curaimmissilelist[i].m_transform.position,m_transform.position)<100)
					{
						if(UnityEngine.Random.Range(0,10)>7)
						{
							youdaodanfire();
							timeofyoudao=0;
							ishaveyoudaodan=true;
						}
						ismissileaim=false;
					}
				}
			}
			else
			{
				ismissileaim=false;
				return;
			}
		}
	}

	private Effectobj tempeffect;
	/// <summary>
	/// Plays the decoy effect at youdaodan_point if the pool has one, then clears the target on
	/// every aiming missile and empties the list.
	/// </summary>
	public void youdaodanfire()
	{
		tempeffect=EffectPool.instance.GetEffectObj(EFFECTTYPE.youdaodan);
		if(tempeffect!=null)
		{
			tempeffect.transform.parent=youdaodan_point;
			tempeffect.transform.localPosition=Vector3.zero;
			tempeffect.transform.localRotation=Quaternion.identity;
			tempeffect.showeffect();
		}
		for(int i=0;i<curaimmissilelist.Count;i++)
		{
			curaimmissilelist[i].targetAI=null;
			curaimmissilelist[i].ishaveaim=false;
		}
		curaimmissilelist.Clear();
	}

	public void patrolstate()
	{//是和平状态，这个基本上不用的
		// Arrival radius equals AIspeed, about one second of travel.
		if(Vector3.Distance(m_transform.position,curTargetPos)<=AIspeed)
		{//来到了指定位置就要寻找下一个目标点
			curTargetPos=getRandomPoint();
			// Out-of-band heights are redrawn as 200 times 4 to 10, giving 800 to 2000. The x and
			// z redraws are 200 times -6 to 6, an offset of -1200 to 1200 from the centre.
			if(curTargetPos.y<450f ||curTargetPos.y>2000f)
			{
				curTargetPos.y=UnityEngine.Random.Range(4,11)*200;
			}

			if(Mathf.Abs(curTargetPos.x-GlobalInf.centerpoint.x)>GlobalInf.flyrange_AI)
			{
				curTargetPos.x=UnityEngine.Random.Range(-6,7)*200+GlobalInf.centerpoint.x;
			}

			if(Mathf.Abs(curTargetPos.z-GlobalInf.centerpoint.z)>GlobalInf.flyrange_AI)
			{
				curTargetPos.z=UnityEngine.Random.Range(-6,7)*200+GlobalInf.centerpoint.z;
			}



		}
		if(Vector3.Distance(m_transform.position,targetTrans.position)<FightDistance)
		{//接近玩家后切换到战斗状态
			CurAIState=AIPLANESTATE.fight;
		}
	}

	public Vector3 getRandomPoint()
	{//在半径为patroldis的圆周上随机生成一个高度偏移-30~30以内的点
		// The point is patrolpoint minus the unit direction at calangle times patroldis, plus a
		// height offset of -30 to 29. For example, calangle 60 and patroldis 400 give patrolpoint
		// plus (-200, offset, -346).
		tempcaldir=m_transform.position-patrolpoint;
		tempcaldir.y=0;
		calangle=(calangle+UnityEngine.Random.Range(45,100))%360;
		tempcaldir=new Vector3(Mathf.Cos(calangle*Mathf.Deg2Rad),0,Mathf.Sin(calangle*Mathf.Deg2Rad));

		tempcalpos=patrolpoint-tempcaldir*patroldis+Vector3.up*UnityEngine.Random.Range(-30,30);

		return tempcalpos;
	}


	public void flytostate()
	{
		// Chases the target's current position; the bounds check below runs last, so it overrides
		// the switch to fight.
		curTargetPos=targetTrans.position;//目标点是目标的位置

		//保持转率不变，飞到目标的位置去
		
		if(Vector3.Distance(m_transform.position,targetTrans.position)<FightDistance)
		{//逼近到一定阶段后切换到战斗状态
			CurAIState=AIPLANESTATE.fight;
		}



		if(Mathf.Abs(curTargetPos.x-GlobalInf.centerpoint.x)>GlobalInf.flyrange_AI ||Mathf.Abs(curTargetPos.z-GlobalInf.centerpoint.z)>GlobalInf.flyrange_AI || m_transform.position.y<450f)
		{//如果目标点超出了战场范围，则飞机需要避免超出
			CurAIState=AIPLANESTATE.avoid;
			// isavoid false makes avoidstate pick a fresh point on its next frame.
			isavoid=false;
			repatrol=true;
		}
	}

	public void fightstate()
	{//战斗中阶段即飞机扫射
		// Slows back toward normalspeed after the avoid boost.
		if(AIspeed>normalspeed)
		{//这个是飞机在战斗状态需要的减速处理
			AIspeed-=Time.deltaTime*accspeed;
		}


		curTargetPos=targetTrans.position;



		if(Vector3.Angle(m_transform.forward,targetTrans.position-m_transform.position)<10f)
		{//如果和目标前方对面夹角小于10度则就做出扫射
			// isInternalInjury decides whether an enemy AI or a friendly unit gives the aim point;
			// with none set, the player's shared aim is used.
			if(GlobalInf.isInternalInjury)
			{
				if(targetAI==null)
				{
					playeraim=plane_smothfollow.instance.playerAim(m_transform.position,machineshotspeed);//这个是统一的瞄准位置
				}
				else
				{
					playeraim=targetAI.CalcAimPos(m_transform.position,machineshotspeed);
				}
			}
			else
			{
				if(targetFri==null)
				{
					playeraim=plane_smothfollow.instance.playerAim(m_transform.position,machineshotspeed);//这个是统一的瞄准位置
				}
				else
				{
					playeraim=targetFri.CalcAimPos(m_transform.position,machineshotspeed);
				}
			}

			// One bullet per frame while in the cone, switching between guns. If the pool returns
			// null, neither the count nor the side changes.
			if(bulletnum<=bullet_limit)
			{//如果当前子弹数不超过子弹数限制，则开炮
				
				if(isleftshot)
				{//左右扫射
					curbullet=NPCbulletpool.instance.GetBullet();
					if(curbullet!=null)
					{
						curbullet.transform.position=leftfire.position;
						curbullet.transform.rotation=leftfire.rotation;
						curbullet.targetAI=null;
						curbullet.isplayerbullet=false;
						curbullet.movespeed=machineshotspeed;
						curbullet.endpos=playeraim;//这个是飞机射出一颗子弹那个时候的预测位置，子弹飞出的时候飞机可能已经移位了，但是预测瞄准位置是不变的，所以飞机的子弹压根不会瞄准一个地方，这个和玩家控制的很显然不同，玩家的子弹瞄准方式是随着玩家的控制而移动的
						curbullet.shot(bullet_hurtdamage,bullet_penetrationVal,TypeIndex,false);

						bulletnum+=1;
						isleftshot=false;
					}
				}
				else
				{
					curbullet=NPCbulletpool.instance.GetBullet();
					if(curbullet!=null)
					{
						curbullet.transform.position=rightfire.position;
						curbullet.transform.rotation=rightfire.rotation;
						curbullet.targetAI=null;
						curbullet.isplayerbullet=false;
						curbullet.movespeed=machineshotspeed;
						curbullet.endpos=playeraim;
						curbullet.shot(bullet_hurtdamage,bullet_penetrationVal,TypeIndex,false);

						bulletnum+=1;
						isleftshot=true;
					}
				}
			}
			
			
			// Fires only when the plane is more than 100 units behind the target in the target's
			// local frame. The flag is reset only when the cone is lost, so each pass fires at
			// most one missile.
			if(!haveshotmissile)
			{//每次瞄准只发射一发导弹，位于目标后方一定距离时发射
				if(targetTrans.InverseTransformPoint(m_transform.position).z<-100)
				{
					curmissile=NPCmissilepool.instance.GetMissile();
					if(curmissile!=null)
					{
						curmissile.transform.position=leftfire.position;
						curmissile.transform.rotation=leftfire.rotation;
						if(GlobalInf.isInternalInjury)
						{
							curmissile.targetai_fri=null;
							curmissile.targetAI=targetAI;
						}
						else
						{
							curmissile.targetAI=null;
							curmissile.targetai_fri=targetFri;
						}
						curmissile.targetTra=targetTrans;
						curmissile.isplayerbullet=false;
						curmissile.shot(missile_hurtdamage,missile_penetrationVal,TypeIndex,AIspeed);
						
						haveshotmissile=true;
					}
				}
			}
		
		}
		else
		{
			// Leaving the cone allows another missile and a new bullet count.
			haveshotmissile=false;
			bulletnum=0;
		}


		// The plane breaks off when closer than 20% of FightDistance or below 450 in height. The
		// next check also breaks off when the target leaves the bounds.
		if(Vector3.Distance(m_transform.position,targetTrans.position)<FightDistance*0.2f
			||m_transform.position.y<450f)
		{//当飞机飞到距离满足条件或者高度小于距离高度的时候就要切换到回避状态
			CurAIState=AIPLANESTATE.avoid;
			isavoid=false;
			repatrol=true;
		}

		if(Mathf.Abs(curTargetPos.x-GlobalInf.centerpoint.x)>GlobalInf.flyrange_AI ||Mathf.Abs(curTargetPos.z-GlobalInf.centerpoint.z)>GlobalInf.flyrange_AI|| m_transform.position.y<450f)
		{
			CurAIState=AIPLANESTATE.avoid;
			isavoid=false;
			repatrol=true;
		}
	}

	public void avoidstate()
	{//规避状态是当AI扫射后必然要进入的状态
		// Speeds up toward maxspeed while breaking away.
		if(AIspeed<maxspeed)
		{
			AIspeed+=Time.deltaTime*accspeed;
		}
		if(!isavoid)
		{
			//找一个规避的目标点
			inversepos=targetTrans.InverseTransformPoint(m_transform.position);
			// The signs of the plane's position relative to the target pick the sides. For
			// example, a plane right of, above and behind the target aims for one FightDistance to
			// the target's right, 0.2 FightDistance up and 0.2 FightDistance ahead of it.
			// Mathf.Sign gives 1 for 0.
			curTargetPos=targetTrans.position+Mathf.Sign(inversepos.x)*targetTrans.right*FightDistance+Mathf.Sign(inversepos.y)*Vector3.up*FightDistance*0.2f-Mathf.Sign(inversepos.z)*targetTrans.forward*FightDistance*0.2f;

			if(curTargetPos.y<450f||curTargetPos.y>2000f)
			{
				curTargetPos.y=UnityEngine.Random.Range(4,11)*200;
			}

			if(Mathf.Abs(curTargetPos.x-GlobalInf.centerpoint.x)>GlobalInf.flyrange_AI)
			{
				curTargetPos.x=UnityEngine.Random.Range(-6,7)*200+GlobalInf.centerpoint.x;
			}
			
			if(Mathf.Abs(curTargetPos.z-GlobalInf.centerpoint.z)>GlobalInf.flyrange_AI)
			{
				curTargetPos.z=UnityEngine.Random.Range(-6,7)*200+GlobalInf.centerpoint.z;
			}
			










			// The point is chosen once each time the plane enters avoid; clearing repatrol turns
			// on the arrival check.
			isavoid=true;
			repatrol=false;
		}

		if(Vector3.Distance(m_transform.position,curTargetPos)<AIspeed && !repatrol)
		{
			CurAIState=AIPLANESTATE.fight;
			repatrol=true;
		}//移动到规避的目标点回到战斗状态继续战斗

		

		// Also returns to fight once it drifts past 1.2 times FightDistance from the target, even
		// before arriving.
		if(Vector3.Distance(m_transform.position,targetTrans.position)>FightDistance*1.2f)
		{
			CurAIState=AIPLANESTATE.fight;
		}
	}




	public void guidestate()
	{//前期的引导阶段，这个作为一个附属状态(玩家的弹道在匀速运动，引导后飞机匀速下降，这样更有利于玩家的射击)
		
		// Overwrites the target with the player every frame.
		targetTrans=plane_smothfollow.instance.plane_body;//引导阶段是玩家可以操控飞机的阶段


		inversepos=targetTrans.InverseTransformPoint(m_transform.position);//这个是飞机当前位置相对于玩家飞机的坐标

		// More than 10 degrees off the player's forward axis means 200; within 100 units means
		// player speed plus 10; otherwise player speed minus 10.
		if(Vector3.Angle(inversepos,Vector3.forward)>10)
		{//处于侧方的时候飞速跟上玩家
			AIspeed=200;
		}
		else if(Vector3.Distance(m_transform.position,targetTrans.position)<100)
		{//靠近玩家的时候降速至于玩家同速
			AIspeed=PlaneMoveController.instance.speed+10;
		}
		else
		{
			AIspeed=PlaneMoveController.instance.speed-10;
		}




		if(!isguide)
		{//减速到玩家速度后飞机保持自己运动方式稍微偏移90度玩家前进的方向
			dirforward=targetTrans.forward;
			dirforward.y=0;
			dirforward=dirforward.normalized;
			// The waypoint is 1% of FightDistance to the player's left and 20% of FightDistance
			// ahead along the player's level forward direction.
			curTargetPos=targetTrans.position-targetTrans.right*FightDistance*0.01f+dirforward*FightDistance*0.2f;
			isguide=true;
			
			
			if(curTargetPos.y<450f||curTargetPos.y>2000f)
			{
				curTargetPos.y=UnityEngine.Random.Range(4,11)*200;
			}
			
			if(Mathf.Abs(curTargetPos.x-GlobalInf.centerpoint.x)>GlobalInf.flyrange_AI)
			{
				curTargetPos.x=UnityEngine.Random.Range(-6,7)*200+GlobalInf.centerpoint.x;
			}
			
			if(Mathf.Abs(curTargetPos.z-GlobalInf.centerpoint.z)>GlobalInf.flyrange_AI)
			{
				curTargetPos.z=UnityEngine.Random.Range(-6,7)*200+GlobalInf.centerpoint.z;
			}
			
		}
		else
		{
			// Picks a new waypoint once within 100 units, or once the old one falls more than 10
			// degrees off the player's forward axis.
			if(Vector3.Distance(m_transform.position,curTargetPos)<100f)
			{
				isguide=false;
			}

			inversepos=targetTrans.InverseTransformPoint(curTargetPos);
			if(Vector3.Angle(inversepos,Vector3.forward)>10)
			{//偏离90度玩家前进的方向后切换状态，从而保证引导飞机呈现往左偏移运动并下降
				isguide=false;
			}
		}
	}



	
	public void movetotarget()
	{//飞机的移动和旋转
		m_transform.Translate(0,0,AIspeed*Time.deltaTime);
		// The target's offset in the plane's own frame; its x value drives the bank.
		tempdir=m_transform.InverseTransformPoint(curTargetPos);
		m_transform.rotation=Quaternion.Slerp(m_transform.rotation,Quaternion.LookRotation(curTargetPos-m_transform.position),Time.deltaTime*rotatediss);

		curangleZ=bodyself.localEulerAngles.z;
		// Beyond 50 units sideways the bank is the full maxangleZ; nearer, it scales with the
		// offset. With maxangleZ 45, an x of 25 aims for -22.5 degrees. A target to the right
		// gives a negative roll.
		if(Mathf.Abs(tempdir.x)>50)
		{//飞机转向过程中为了更加合直觉，生动，自身会随着游戏视角左右的偏移而旋转，即向哪一边飞，架子的翅膀就往向哪一侧
			curangleZ=Mathf.LerpAngle(curangleZ,-tempdir.x/Mathf.Abs(tempdir.x)*maxangleZ,Time.deltaTime*2);
		}
		else
		{
			curangleZ=Mathf.LerpAngle(curangleZ,-tempdir.x/50*maxangleZ,Time.deltaTime*2);
		}
		bodyself.localRotation=Quaternion.Euler(0,0,curangleZ);
	}





	public void take_off(Vector3 Bpos,Vector3 Epos)
	{//飞机的起飞动作
		// Resets state first, then places the plane at Bpos facing Epos; istakeoff sends Update to
		// takeoff_update.
		Reset_AI();
		curspeed=0;
		up=0;
		m_transform.position=Bpos;
		m_transform.rotation=Quaternion.Euler(Vector3.zero);
		m_transform.forward=(Epos-Bpos).normalized;
		m_transform.gameObject.SetActiveRecursively(true);

		istakeoff=true;



	}
	 public bool istakeoff=false;
	 public float up=0;
	public void takeoff_update()
	{
		// Speeds up by 10 per second until reaching AIspeed, and that last frame still moves.
		if(curspeed<AIspeed)
		{
			curspeed+=Time.deltaTime*10;
		}
		else
		{
			istakeoff=false;
		}
		
		// The climb starts past half speed. With AIspeed 100 and curspeed 80, up is (80-50)*0.2 =
		// 6 units per second.
		if(curspeed>0.5f*AIspeed)
		{
			up=(curspeed-0.5f*AIspeed)*0.2f;
		}
		m_transform.Translate(
			0,
			up*Time.deltaTime,
			curspeed*Time.deltaTime);
	}

	

	private float scale_ratio=1; 
	private float dis=0;
	public void scaleupdate()
	{//这个是飞机缩放函数
		// Distance is capped at half FightDistance, so growth stops there.
		dis=Vector3.Distance(maincam.transform.position,m_transform.position);
		if(dis>FightDistance*0.5f)
		{
			dis=FightDistance*0.5f;
		}
		// The scale stays 1 up to 100 units, then grows: at 500 units it is 1.8.
		scale_ratio=0.002f*dis+0.8f;
		if(scale_ratio<1)
		{
			scale_ratio=1;
		}
		bodyself.localScale=new Vector3(scale_ratio,scale_ratio,scale_ratio);
	}
}
