/*
 * set_heal fills both maximum and current hit points, and hurt subtracts damage, stopping at zero.
 */
using UnityEngine;

//AI的血量
public class HealthControl : MonoBehaviour
{
	public int curhp;
	public int maxhp;

	public void set_heal(int hp)
	{
		maxhp=hp;
		curhp=hp;
	}

	public void hurt(int damage)
	{
		curhp-=damage;
		if(curhp<0)
		{
			curhp=0;
		}
	}
}
