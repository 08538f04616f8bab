/*
 * Pops up details for a game piece. enable fills the icon, frame, name and description, then plays
 * the open animation forward. The close button plays the animation backward from its end. After
 * the clip's length, disable restores the previous UI state and hides the object.
 */
using UnityEngine;

public class ShowPieceUI : MonoBehaviour {

	public UIEventListener closebtn;
	
	public UILabel namelabel;
	public UILabel infolabel;
	public UISprite pieceflag;
	
	public Animation scaleanima;
	
	GameObject objui;
	
	bool isshow = false;
	
	public UISprite piecekuang;
	
	// Use this for initialization
	void Start () {
		closebtn.onClick = OnClickcloseBtn;
	}
	
	
	public void enable(PieceData pd){
		if(objui==null){
			objui = gameObject;
		}
		objui.SetActiveRecursively(true);
		
		isshow = true;
		
		scaleanima["PopWinAnimation"].time = 0;
		scaleanima["PopWinAnimation"].speed = 1;
		scaleanima.Play();
		
		pieceflag.spriteName = "GY_SP_"+pd.id;
		// Even ids get one frame sprite and odd ids the other.
		if(pd.id%2==0){
			piecekuang.spriteName = "JS_jiangLi_Z";
		}else{
			piecekuang.spriteName = "JS_jiangLi_S";
		}
		
		switch(pd.type){
		case 0:
			namelabel.text = "Fighter Piece";
			break;
		case 1:
			namelabel.text = "Armor Piece";
			break;
		case 2:
			namelabel.text = "Machine Gun Piece";
			break;
		case 3:
			namelabel.text = "Long-Range Missile Piece";
			break;
		case 4:
			namelabel.text = "Multiple Target Missile Piece";
			break;
		case 5:
			namelabel.text = "Missile Lure Piece";
			break;
		default:
			break;
		}
		
		infolabel.text = "One piece is used to unlock \""
						+pd.description+"\"";
		
	}
	
	public void OnClickcloseBtn(GameObject btn){
		// isshow stops repeated clicks during the closing animation from restarting it.
		if(!isshow)
			return;
		
		isshow = false;
		
		AudioController.instance.play(AudioType.UI_BTN);
		
		scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
		scaleanima["PopWinAnimation"].speed = -1;
		scaleanima.Play();
		
		Invoke("disable",scaleanima.clip.length);
	}
	
	public void disable(){
		
		// A MidLoading.loadlevel of 2 returns to the game UI state; any other value returns to the
		// menu state.
		if(MidLoading.loadlevel == 2){
			gamebackctl.instance.BackGameUIstate();
		}else{
			MenuBackController.instance.BackMenuUIstate();
		}
		
		objui.SetActiveRecursively(false);
	}
}
