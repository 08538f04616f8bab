/*
 * Top bar: showinfo copies money, diamonds and energy from MenuPlayerprefs into the labels, the
 * tween methods slide the bar and its parent, and the buttons hand home and store to
 * MenuBackController.
 */
using UnityEngine;
//顶部信息栏：金币、钻石、体力，主页和商店按钮
public class UplineUI : MonoBehaviour
{
	public UILabel coinlabel;
	public UILabel gemlabel;
	public UILabel energylabel;

	public UIEventListener homebtn;
	public UIEventListener storebtn;

	//看飞机时收起
	public TweenPosition anima;
	//主菜单第一次打开时落下
	public TweenPosition parentanima;

	void Start()
	{
		homebtn.onClick = OnClickhomeBtn;
		storebtn.onClick = OnClickstoreBtn;
	}

	// late: the labels change a second later, after the reward popup.
	public void infoUpdate(bool late)
	{
		if(late)
		{
			// Invoke looks the method up by name, so renaming showinfo silently stops the delayed
			// update.
			Invoke("showinfo",1f);
		}
		else
		{
			showinfo();
		}
	}

	public void showinfo()
	{
		MenuPlayerprefs mp = MenuPlayerprefs.instance;
		coinlabel.text = "" + mp.allmoney;
		gemlabel.text = "" + mp.alldiamond;
		energylabel.text = mp.allenergy + "/" + mp.maxenergy;
	}

	public void AnimaPlayF()
	{
		anima.PlayForward();
	}

	public void AnimaPlayR()
	{
		anima.PlayReverse();
	}

	public void parentanimaPF()
	{
		parentanima.PlayForward();
	}

	public void setfixedpos()
	{
		// Snaps to the tween's end point without playing it.
		parentanima.transform.localPosition = parentanima.to;
	}

	public void OnClickhomeBtn(GameObject btn)
	{
		MenuBackController.instance.HomeFun();
	}

	public void OnClickstoreBtn(GameObject btn)
	{
		MenuBackController.instance.StoreGoFun();
	}
}
