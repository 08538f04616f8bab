/*
 * Pops up the player's current rank badge with the same forward and reverse scale animation as the
 * piece popup. Closing waits the clip's length, then restores the game UI state and hides the
 * object.
 */
using UnityEngine;

public class ShowRankUI : MonoBehaviour {

	public UIEventListener closebtn;
	public UISprite rankflag;
	
	public Animation scaleanima;
	
	GameObject objui;
	
	bool isshow = false;
	
	// Use this for initialization
	void Start () {
		closebtn.onClick = OnClickcloseBtn;
	}
	
	public void enable(){
		if(objui==null){
			objui = gameObject;
		}
		objui.SetActiveRecursively(true);
		
		isshow = true;
		
		scaleanima["PopWinAnimation"].time = 0;
		scaleanima["PopWinAnimation"].speed = 1;
		scaleanima.Play();
		
		expshow();
	}
	
	public void expshow(){
		expdata tempexp = GamePlayerprefs.instance.GetExp(-1);
		
		// Badges from rank 15 up, including the top rank 19, are 78 by 67 at x -2. Lower ones are
		// 64 by 70 at x 0.
		if(tempexp.level>=19){
			rankflag.spriteName = "19."+tempexp.name;
			rankflag.SetDimensions(78,67);
			rankflag.transform.localPosition = new Vector3(-2,-20,0);
		}else{
			rankflag.spriteName = string.Empty+tempexp.level+"."+tempexp.name;
			
			if(tempexp.level>=15){
				rankflag.SetDimensions(78,67);
				rankflag.transform.localPosition = new Vector3(-2,-20,0);
			}else if(tempexp.level<=14){
				rankflag.SetDimensions(64,70);
				rankflag.transform.localPosition = new Vector3(0,-20,0);
			}
		}
	}
	
	public void OnClickcloseBtn(GameObject btn){
		if(!isshow)
			return;
		
		isshow = false;
		
		scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
		scaleanima["PopWinAnimation"].speed = -1;
		scaleanima.Play();
		
		Invoke("disable",scaleanima.clip.length);
	}
	
	public void disable(){
		gamebackctl.instance.BackGameUIstate();
		objui.SetActiveRecursively(false);
	}
}
