/*
 * Pooled missile: shot records the target, registers with the aimed AI and activates the missile;
 * Update speeds it up, homes while ishaveaim is set, hurts on contact and calls finish, which
 * unregisters and deactivates it.
 */
using UnityEngine;

//一枚导弹：锁定时追着 targetTra 飞，靠近就伤害目标；被诱导弹干扰后直飞到自毁
public class missilemove : MonoBehaviour
{
	public const float hitradius=20f;
	public const float lifetime=10f;
	public const float accspeed=150f;
	public const float topspeed=450f;

	[HideInInspector]
	public AIController targetAI;
	[HideInInspector]
	public AIController targetai_fri;
	[HideInInspector]
	public Transform targetTra;
	public bool isplayerbullet;
	public bool ishaveaim;
	[HideInInspector]
	public Transform m_transform;
	private int damage;
	private int shooter;
	private float movespeed;
	private float flytime;
	private AIController aimed;

	void Awake()
	{
		m_transform=transform;
	}

	//speed：发射时飞机的速度，导弹从这个速度开始加速
	public void shot(int hurtdamage,int penetration,int shooterindex,float speed)
	{
		damage=hurtdamage;
		shooter=shooterindex;
		movespeed=speed;
		flytime=0;
		// The lock is decided at launch, so targets must be set before shot.
		ishaveaim=targetTra!=null;
		aimed=targetAI!=null?targetAI:targetai_fri;
		if(aimed!=null)
		{
			aimed.curaimmissilelist.Add(this);
			aimed.ismissileaim=true;
		}
		NGUITools.SetActive(gameObject,true);
	}

	void Update()
	{
		flytime+=Time.deltaTime;
		// Adds 150 per second until it reaches 450: launched at 300, it tops out after one second.
		if(movespeed<topspeed)
		{
			movespeed+=accspeed*Time.deltaTime;
		}
		if(ishaveaim)
		{
			m_transform.LookAt(targetTra.position);
		}
		m_transform.Translate(0,0,movespeed*Time.deltaTime);
		if(ishaveaim && Vector3.Distance(m_transform.position,targetTra.position)<hitradius)
		{
			if(aimed!=null)
			{
				aimed.hurt(damage,shooter);
			}
			else if(targetTra==plane_smothfollow.instance.plane_body)
			{
				plane_smothfollow.instance.hurt(damage,shooter);
			}
			finish();
			return;
		}
		if(flytime>lifetime)
		{
			finish();
		}
	}

	void finish()
	{
		// Removes itself so the target's list holds only live missiles.
		if(aimed!=null)
		{
			aimed.curaimmissilelist.Remove(this);
		}
		NGUITools.SetActive(gameObject,false);
	}
}
