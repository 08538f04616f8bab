using UnityEngine;

//飞行界面：准星，速度和高度表
public class UIController : MonoInstance<UIController>
{
	public GameObject playeraim;
	public TickMove speedtick;
	public TickMove heighttick;

	public void disPlayeraim()
	{
		playeraim.SetActive(false);
	}

	public void appearPlayeraim()
	{
		playeraim.SetActive(true);
	}

	void Update()
	{
		speedtick.scrollmove(PlaneMoveController.instance.speed);
		heighttick.scrollmove(PlaneMoveController.instance.transform.position.y);
	}
}
