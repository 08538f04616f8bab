/*
 * Pooled gun bullet: shot stores the hit data and aims at endpos, then each frame it moves, tests
 * the swept segment against AIs and, if hostile, the player, and deactivates itself on a hit or
 * after lifetime.
 */
using UnityEngine;

//一发机枪子弹：直飞向 endpos（跟踪时追 targetAI），碰到敌方就伤害它
public class bulletmove : MonoBehaviour
{
	public const float hitradius=20f;
	public const float lifetime=3f;

	[HideInInspector]
	public AIController targetAI;
	public bool isplayerbullet;
	public float movespeed;
	public Vector3 endpos;
	private int damage;
	private int shooter;
	private bool istrack;
	private float flytime;

	//istrack：子弹一直追着 targetAI 飞（玩家的子弹随瞄准移动）
	public void shot(int hurtdamage,int penetration,int shooterindex,bool track)
	{
		damage=hurtdamage;
		shooter=shooterindex;
		istrack=track;
		flytime=0;
		// Skips a zero direction when endpos equals the start.
		if(endpos!=transform.position)
		{
			transform.forward=(endpos-transform.position).normalized;
		}
		NGUITools.SetActive(gameObject,true);
	}

	void Update()
	{
		flytime+=Time.deltaTime;
		if(istrack && targetAI!=null && !targetAI.isdie)
		{
			transform.LookAt(targetAI.transform.position);
		}
		// The whole path this frame is tested, so a fast bullet cannot skip past a target.
		Vector3 from=transform.position;
		transform.Translate(0,0,movespeed*Time.deltaTime);
		AIController ai=AIPool.instance.hitAI(from,transform.position,hitradius,shooter);
		if(ai!=null)
		{
			ai.hurt(damage,shooter);
			NGUITools.SetActive(gameObject,false);
			return;
		}
		plane_smothfollow player=plane_smothfollow.instance;
		if(AIPool.ishostile(shooter,-1) && !player.isdie && AIPool.segdis(player.plane_body.position,from,transform.position)<hitradius)
		{
			player.hurt(damage,shooter);
			NGUITools.SetActive(gameObject,false);
			return;
		}
		// Range is movespeed times 3 s: at speed 1000 that is 3000 units.
		if(flytime>lifetime)
		{
			NGUITools.SetActive(gameObject,false);
		}
	}
}
