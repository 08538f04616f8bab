/*
 * Popup listing where a piece can be obtained. enable merges the piece's level sources, one extra
 * entry with curlv -5 and its challenge sources into levellist. It then syncs a pool of GotoItem
 * rows to that list and pops the window in. The close button reverses the pop animation, and
 * disable hides the window and pops the menu state.
 */
using UnityEngine;
using System.Collections.Generic;
using Mola;
public class GetPieceUI : MonoBehaviour {

	public List<gotoinfo> levellist = new List<gotoinfo>();
	public List<gotoinfo> challengelist = new List<gotoinfo>();


	public UIEventListener closebtn;

	private GameObject objui;

	private bool isshow = false;

	// Use this for initialization
	void Start () {
		closebtn.onClick = OnClickcloseBtn;
	}

	public void enable(PieceData pd){	//使能界面

		isshow = true;
		pieceflag.spriteName = "GY_SP_"+pd.id;
		levellist = MenuDataController.instance.Getpiecelevel(pd.id);
		challengelist = MenuDataController.instance.Getpiecechallenge(pd.id);

		// This entry is unlocked, uses curlv -5 and is placed after the level entries and before
		// the challenge entries.
		gotoinfo endless = new gotoinfo();
		endless.islock = false;
		endless.curlv = -5;
		levellist.Add(endless);	//无限模式

		for(int i=0;i<challengelist.Count;i++){
			levellist.Add(challengelist[i]);
		}

		// Existing rows are reused. Missing rows are cloned from orgitem under parenttra, 40 units
		// apart, so row 3 sits at y -120 and is named item3.
		for(int i=0;i<levellist.Count;i++){
			if(i>=havelist.Count){
				tempobj = (GameObject)Object.Instantiate(orgitem);
				tempobj.transform.parent = parenttra;
				tempobj.transform.localPosition = new Vector3(0,-40*i,0);
				tempobj.transform.localScale = new Vector3(1,1,1);
				tempobj.name = "item"+i;
				tempgoto = tempobj.GetComponent<GotoItem>();
				tempgoto.enable(levellist[i]);
				havelist.Add(tempgoto);
			}else{
				havelist[i].enable(levellist[i]);
			}
		}
		// Extra rows are removed at index levellist.Count on each pass; for example, 6 rows for 4
		// entries removes twice and leaves 4.
		int oldcount = havelist.Count;
		if(havelist.Count > levellist.Count){
			for(int i=levellist.Count;i<oldcount;i++){
				tempgoto = havelist[levellist.Count];
				havelist.RemoveAt(levellist.Count);
				Destroy(tempgoto.gameObject);
			}
		}

		if(objui == null){
			objui = gameObject;
		}

		objui.SetActiveRecursively(true);
		// Scale starts small and the scrollbar and view are reset. The pop animation then starts
		// after twice the last frame's deltaTime.
		scaleanima.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		scrobar.value = -1f;
		scroview.ResetPosition();

		Invoke("playanima",Time.deltaTime*2);
	}

	public void playanima(){
		scaleanima["PopWinAnimation"].time = 0;
		scaleanima["PopWinAnimation"].speed = 1;
		scaleanima.Play();
	}

	public void OnClickcloseBtn(GameObject btn){
		// isshow blocks a second close while the reverse animation runs. disable is invoked once
		// the clip length has passed.
		if(!isshow){
			return;
		}
		isshow = false;

		AudioController.instance.play(AudioType.UI_BTN);

		scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
		scaleanima["PopWinAnimation"].speed = -1;
		scaleanima.Play();
		Invoke("disable",scaleanima.clip.length);
	}
	
	public void disable(){
		scaleanima.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		MenuBackController.instance.BackMenuUIstate();
		NGUITools.SetActive(objui,false);
	}



	public List<GotoItem> havelist;
	public UISprite pieceflag;
	public Animation scaleanima;
	public Transform parenttra;
	private GameObject tempobj;
	public UIScrollView scroview;
	public UIScrollBar scrobar;
	public GameObject orgitem;
	public GotoItem tempgoto;
}
