/*
 * Flight HUD: the aim marker is toggled on request, and each frame the player plane's speed and
 * height go to the two tick gauges.
 */
using UnityEngine;

//飞行界面：准星，速度和高度表
public class UIController : MonoInstance<UIController>
{
	public GameObject playeraim;
	public TickMove speedtick;
	public TickMove heighttick;

	public void disPlayeraim()
	{
		NGUITools.SetActive(playeraim,false);
	}

	public void appearPlayeraim()
	{
		NGUITools.SetActive(playeraim,true);
	}

	void Update()
	{
		speedtick.scrollmove(PlaneMoveController.instance.speed);
		heighttick.scrollmove(PlaneMoveController.instance.transform.position.y);
	}
}
