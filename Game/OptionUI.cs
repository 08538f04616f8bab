/*
 * Options screen: readoption loads the saved control type and quality into GlobalInf, and each
 * button flips or cycles its GlobalInf value, saves it to PlayerPrefs at once and refreshes both
 * labels.
 */
using UnityEngine;
//设置界面：操控方式（摇杆或重力）和画质，存在 PlayerPrefs 里
public class OptionUI : MonoBehaviour
{
	public UIEventListener ctrlbtn;
	public UILabel ctrllabel;
	public UIEventListener qualitybtn;
	public UILabel qualitylabel;

	void Start()
	{
		ctrlbtn.onClick = OnClickctrlBtn;
		qualitybtn.onClick = OnClickqualityBtn;
	}

	//载入菜单时读回设置
	public static void readoption()
	{
		// Without saved keys, the defaults are joystick and Middle quality.
		GlobalInf.PlaneCtrlType = (GlobalInf.CtrlType)PlayerPrefs.GetInt("ctrltype",(int)GlobalInf.CtrlType.joystick);
		GlobalInf.CurrentQuality = (GlobalInf.QualityKind)PlayerPrefs.GetInt("quality",(int)GlobalInf.QualityKind.Middle);
	}

	public void enable()
	{
		NGUITools.SetActive(gameObject,true);
		showinfo();
	}

	void showinfo()
	{
		ctrllabel.text = GlobalInf.PlaneCtrlType == GlobalInf.CtrlType.joystick ? "Steering: Joystick" : "Steering: Tilt";
		// Prints the enum name, such as Quality: Middle.
		qualitylabel.text = "Quality: " + GlobalInf.CurrentQuality;
	}

	//摇杆和重力切换
	public void OnClickctrlBtn(GameObject btn)
	{
		AudioController.instance.play(AudioType.UI_BTN);
		GlobalInf.PlaneCtrlType = GlobalInf.PlaneCtrlType == GlobalInf.CtrlType.joystick ? GlobalInf.CtrlType.gravity : GlobalInf.CtrlType.joystick;
		PlayerPrefs.SetInt("ctrltype",(int)GlobalInf.PlaneCtrlType);
		showinfo();
	}

	//画质依次 Low、Middle、High
	public void OnClickqualityBtn(GameObject btn)
	{
		AudioController.instance.play(AudioType.UI_BTN);
		// Wraps by 3 in enum order: Middle goes to High, and High goes back to Low.
		GlobalInf.CurrentQuality = (GlobalInf.QualityKind)(((int)GlobalInf.CurrentQuality + 1) % 3);
		PlayerPrefs.SetInt("quality",(int)GlobalInf.CurrentQuality);
		showinfo();
	}
}
