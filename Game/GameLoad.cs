/*
 * Shows a loading screen that advances one percent per frame. enable writes a tip chosen by
 * tipsindex, shows the object and starts lightmove, which after 0.5 s places a light sprite and
 * starts it sweeping. Update fills the slider, moves the thumb and sweeps the light; at 100 it
 * sets loading_over and calls disable, which restores the game UI, starts music and engine sound
 * and shows the main UI. curprogress is static, so its value carries across instances.
 */
using UnityEngine;
using System.Collections;

public class GameLoad : MonoBehaviour
{
	public static int curprogress;
	
	public static int tipsindex;
	
	public UILabel percentlabel;
	
	public UILabel tipslabel;
	
	public UISprite slidersp;
	
	public Transform thumbtra;
	
	public UISprite bgsp;
	
	float planeendx;
	
	float ratio;
	
	public bool lightmoveflag;
	
	public Transform lighttra;
	
	public UISprite lightsp;
	
	public float speed;
	
	public float startx;
	
	public float endx;
	
	public void enable()
	{
		tipslabel.text = "Tips:" + GlobalInf.tips[tipsindex];
		
		NGUITools.SetActive(gameObject,true);
		StartCoroutine ( "lightmove");
	}
	
	IEnumerator lightmove()
	{
		float t  = 0;
		while ( t < 0.5f)
		{
			yield return 0;
			t += Time.deltaTime;
		}
		lightmoveflag = true;
		
		// Scales positions laid out for an 800-wide screen; for example a width of 1600 doubles
		// startx and endx.
		startx *= GlobalInf.screenRatioWidth/800;
		endx *= GlobalInf.screenRatioWidth/800;

		lighttra.localPosition = new Vector3(startx,30,0);
		
		lightsp.enabled = true;
	}

	// Update is called once per frame
	void Update ()
	{
		curprogress ++;
		if (curprogress >= 100)
		{
			curprogress = 100;
			GlobalInf.loading_over = true;
			disable();
		}
		percentlabel.text = curprogress + "%";
		// Progress counts frames, so at 60 fps loading takes about 1.7 s.
		slidersp.fillAmount = curprogress/100.0f;
		
		
		// The thumb position is the progress minus 0.45, capped at 0.5, times the background
		// width; for example width 400 at 50% gives 0.05 × 400 = 20.
		ratio = -0.5f + curprogress /100f + 0.05f;
		if (ratio > 0.5f)
		{
			ratio = 0.5f;
		}
		planeendx = bgsp.width * ratio;
		
		thumbtra.localPosition = new Vector3(planeendx,0,0);
		
		if (lightmoveflag)
		{
			lighttra.Translate(speed*Time.deltaTime,0,0,Space.Self);
			// The sweep stops once the light is within 1 unit of endx; this only happens if speed
			// moves it toward endx.
			if (endx - lighttra.localPosition.x < 1)
			{
				lightmoveflag = false;
				lightsp.enabled = false;
			}
		}
		
	}
	
	public void disable()
	{
		gamebackctl.instance.BackGameUIstate();
		NGUITools.SetActive(gameObject,false);
		
		AudioController.instance.play(AudioType.Game_BG);
		AudioController.instance.play(AudioType.Engine);
		
		
		if (GlobalInf.gamefirst)
		{
			GameUIController.instance.enable_inter();
		}
		GameUIController.instance.showmainui();
	}
}
