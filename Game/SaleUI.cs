using UnityEngine;
//打折礼包界面（第一、第二阶段各一个）
public class SaleUI : MonoBehaviour
{
	//sale1 或 sale2
	public MenuUIState state;

	public void enable()
	{
		NGUITools.SetActive(gameObject,true);
	}

	// Also called after a sale purchase, when the screen may not be the one showing: the state
	// is popped only while it is this screen's.
	public void disable()
	{
		if(MenuBackController.instance.curstate == state)
		{
			MenuBackController.instance.BackMenuUIstate();
		}
		NGUITools.SetActive(gameObject,false);
	}
}
