/*
 * Building gun: every shotinterval seconds, while it has a target and its parent AIController
 * lives, it fires a pooled bullet at player bullet speed, leading the friend AI if one is set,
 * else the player.
 */
using UnityEngine;

//建筑上的武器：有目标时每隔 shotinterval 秒朝目标开一炮（ismachinegun 只决定用哪种伤害）
public class WeaponFight : MonoBehaviour
{
	public bool isfriendweapon;
	public int parent_num;
	public bool ismachinegun;
	public int hurtdamage;
	public int penetrationVal;
	public float shotinterval=0.5f;
	[HideInInspector]
	public Transform fighttarget;
	[HideInInspector]
	public AIController target_fri;
	private AIController owner;
	private float shottime;

	void Start()
	{
		// The parent must carry an AIController, because Update reads its isdie.
		owner=transform.parent.GetComponent<AIController>();
	}

	void Update()
	{
		if(fighttarget==null||owner.isdie)
		{
			return;
		}
		shottime+=Time.deltaTime;
		if(shottime<shotinterval)
		{
			return;
		}
		shottime=0;
		float speed=plane_smothfollow.instance.machinespeed;
		bulletmove bullet=NPCbulletpool.instance.GetBullet();
		bullet.transform.position=transform.position;
		bullet.targetAI=null;
		bullet.isplayerbullet=isfriendweapon;
		bullet.movespeed=speed;
		bullet.endpos=target_fri!=null?target_fri.CalcAimPos(transform.position,speed):plane_smothfollow.instance.playerAim(transform.position,speed);
		// With track false, the bullet flies straight at endpos.
		bullet.shot(hurtdamage,penetrationVal,parent_num,false);
	}
}
