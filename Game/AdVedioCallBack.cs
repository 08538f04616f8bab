/*
 * Keeps one persistent instance that links ad results and ad timing to Adunion4Unity. handleResult
 * runs the stored callback only when the result parses to 1. Full-screen ads and the video icon
 * are shown after delays by coroutines started by name, which the cancel methods stop by the same
 * name.
 */
using UnityEngine;
using System.Collections;
using System;
public class AdVedioCallBack : MonoBehaviour {
	
	private Action callback;
	
	private static AdVedioCallBack mInstance;
	public static AdVedioCallBack Instance{get{return mInstance;}}

	
	void Awake() {
		Debug.Log("+++AdVedioCallBack Awake: " );
		// The most recent Awake replaces any earlier instance.
		mInstance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void handleResult(string result) {
		Debug.Log("+++AdVedioCallBack handleResult: " + result);
		
		if (!string.IsNullOrEmpty( result))
		{
			// Non-numeric text such as "ok" makes int.Parse throw.
			int resultCode = int.Parse(result);
			if (resultCode == 1)
			{
				Debug.Log("+++AdVedioCallBack");
				if(callback!=null)
				{
					callback();
				}
			}
		}
	}

	public void SetCallback(Action action) { callback = action; }

	IEnumerator IEShowDelay(string adNumber){
		Debug.Log("+++ IEnumerator IEShowDelay()");
		float waitTime = 0;
		if(adNumber == "11"){
			waitTime = 5f;
		}
		else if(adNumber == "12"){
			waitTime = 3.6f;
		}
		else{
			waitTime = 0.2f;
		}
		// Real time ignores Time.timeScale, so "11" still waits 5 seconds while the game is
		// paused.
		float endTime = Time.realtimeSinceStartup + waitTime;
		while(Time.realtimeSinceStartup < endTime){
			yield return 0;
		}
		Adunion4Unity.Instance.ShowFullScreenAd(adNumber);
		Debug.Log("+++ Show Delay Ad after " + waitTime + " seconds");
	}

	public void ShowDelayFullScreen(string adNumber){
		Debug.Log("+++ void ShowDelayFullScreen(string adNumber)");

		// Starting the coroutine by name is what lets CancelPauseAd stop it.
		StartCoroutine("IEShowDelay",adNumber);
	}

	public void CancelPauseAd(){
		Debug.Log("+++ void CancelPauseAd()");
		StopCoroutine("IEShowDelay");
	}
	
	public void LateUpdate() {
		if(Adunion4Unity.Instance.CheckInVideoIconArea()) {
			Adunion4Unity.Instance.ShowVideoAd("14");
		}
	}
	public void ShowVideoIconDelay() {
		StartCoroutine("Delay");
	}
	
	public void CancelIcon() {
		StopCoroutine("Delay");
	}

	IEnumerator Delay() {
		// Unlike IEShowDelay, this wait uses scaled time.
		yield return new WaitForSeconds(2f);
		Adunion4Unity.Instance.ShowVideoIcon("diamond_icon");
	}
}
