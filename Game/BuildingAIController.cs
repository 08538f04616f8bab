/*
 * Runs a fixed target that may carry one weapon. init_build sets things up once. init_info loads
 * machine gun or missile values, chosen by weapon.ismachinegun, plus health. Update looks up a
 * target every frame, and every 2 seconds hands it to the weapon when it is within twice
 * FightDistance. A destroyed building sinks.
 */
using UnityEngine;
using LitJson;
using System;

public class BuildingAIController:AIController
{
	public WeaponFight weapon;
	private float intertime=0;
	public bool canFight=false;
	void Start()
	{
		init_build();
	}
	

	public void init_build()
	{
		if(isinit)
		{
			return;
		}
		m_transform=transform;
		maincam=plane_smothfollow.instance.mainCam;
		effectpoint=bodyself;
		
		lowhpsmoke=null;
		explosionobj=null;
		// The weapon is set up as an enemy weapon only when canFight is set.
		if(canFight)
		{
			if(weapon!=null)
			{
				weapon.isfriendweapon=false;
				weapon.parent_num=TypeIndex;
			}
		}

		isinit=true;
	}
	
	public void init_info(Attribute curatt)
	{
		isdie=false;

		Cur_att=curatt;
		if(weapon!=null)
		{
			if(weapon.ismachinegun)
			{
				weapon.hurtdamage=curatt.curweapon.machgun;
				weapon.penetrationVal=curatt.curweapon.machgun_pen;
			}
			else
			{
				weapon.hurtdamage=curatt.curweapon.missile;
				weapon.penetrationVal=curatt.curweapon.missile_pen;
			}
		}


		
		health_con.set_heal(curatt.curhealatt);

	}
	
	public override void Reset_AI()
	{
		base.Reset_AI();
		init_build();
		init_info(Cur_att);
		changeHP();
	}
	
	void Update()
	{
		if(isdie)
		{
			diedfun();
			diedmove();
			return;
		}
		
			findTarget();

		if(canFight)
		{
			intertime+=Time.deltaTime;

			// Throttled to every 2 seconds; with no target, the weapon keeps what it had.
			if(intertime>2)
			{
				intertime=0;
				if(targetTrans!=null)
				{
					if(Vector3.Distance(m_transform.position,targetTrans.position)<FightDistance*2)
					{
						if(weapon!=null)
						{
							
							weapon.fighttarget=targetTrans;
							weapon.target_fri=targetFri;
						}
					}
					else
					{
						if(weapon!=null)
						{
							weapon.fighttarget=null;
							weapon.target_fri=null;
						}
					}
				}
			}
		}
	}

	 
	public void diedmove()
	{
		m_transform.Translate(0,Time.deltaTime*(-20),0);//被摧毁后向下沉没
	}




}
