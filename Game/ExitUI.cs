/*
 * Exit confirmation panel. enable lays out the upper and lower halves and then activates the
 * panel. The yes button notifies Platform and quits the application, and the more-games button
 * forwards to Platform. The no button hides the panel, pops the menu back state, hides the small
 * full-screen panel if it is showing and plays a click sound.
 */
using UnityEngine;
public class ExitUI : MonoBehaviour {

	public UIEventListener yesbtn;		//退出按钮监听器
	public UIEventListener moregamebtn;	//更多游戏按钮监听器
	public UIEventListener nobtn;		//返回按钮监听器

	public Transform uptra;		//上半部分位置
	public Transform downtra;	//下半部分位置

	private GameObject uiobj;	//退出界面

	// Use this for initialization
	void Start () {

		yesbtn.onClick = onclickYesBtn;		//退出按钮监听
		moregamebtn.onClick = onclickmoregameBtn;	//更多按钮监听
		nobtn.onClick = onclicknoBtn;		//返回按钮监听
	}

	//初始化UI信息
	public void init_ui_info(){

		// Both conditions must hold for the spread layout (167 / -182). If either fails, the
		// halves use the same 40 / -30 positions that setclosepos sets.
		if(Platform.IsFullScreenSmallReady() && !Platform.IsAdsFree() ){		//如果可以打开小广告页面，则界面位置变下来
			Platform.ShowFullScreenExitSmall();

			uptra.localPosition = new Vector3(0,167,0);
			downtra.localPosition = new Vector3(0,-182,0);
		}else{	//否则则正常位置
			uptra.localPosition = new Vector3(0,40,0);
			downtra.localPosition = new Vector3(0,-30,0);
		}
	}

	//点击退出按钮的响应
	public void onclickYesBtn(GameObject btn){
		Platform.Instance.OnApplicationQuit();
		Application.Quit();
	}

	//点击更多游戏按钮的响应
	public void onclickmoregameBtn(GameObject btn){
		Platform.ShowMoreGames();
	}

	//点击返回按钮的响应
	public void onclicknoBtn(GameObject btn){
		disable();
		if(Platform.IsFullScreenSmallShowing()){		//如果小广告在显示，则隐藏
			Platform.HideFullScreenSmall();
		}
		AudioController.instance.play(AudioType.UI_BTN);
	}

	//设置界面的位置
	public void setclosepos(){
		uptra.localPosition = new Vector3(0,40,0);
		downtra.localPosition = new Vector3(0,-30,0);
	}

	//使能界面
	public void enable(){
		// uiobj is filled on the first enable and then reused by disable.
		if(uiobj == null){
			uiobj = gameObject;
		}
		init_ui_info();
		NGUITools.SetActive(uiobj,true);
	}

	//取消使能界面
	public void disable()
	{
		MenuBackController.instance.BackMenuUIstate();
		NGUITools.SetActive(uiobj,false);
	}
}
