using UnityEngine;
//战斗（关卡大关）界面
public class BattleUI : MonoBehaviour
{
	//解锁大关的确认框
	public UIWidget confirmwi;

	public void enable()
	{
		NGUITools.SetActive(gameObject,true);
	}

	public void confirmClose()
	{
		confirmwi.alpha = 0;
		MenuBackController.instance.BackMenuUIstate();
	}
}
