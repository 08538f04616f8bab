/*
 * showeffect activates the object and restarts the hide timer, so showing it again extends the
 * time. hideeffect reparents it under EffectPool and deactivates it.
 */
using UnityEngine;

//一个特效：显示 showtime 秒后回到特效池
public class Effectobj : MonoBehaviour
{
	public EFFECTTYPE type;
	public float showtime=2f;

	public void showeffect()
	{
		NGUITools.SetActive(gameObject,true);
		CancelInvoke();
		Invoke("hideeffect",showtime);
	}

	void hideeffect()
	{
		transform.parent=EffectPool.instance.transform;
		NGUITools.SetActive(gameObject,false);
	}
}
