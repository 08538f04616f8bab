// Stand-in for the ad/billing SDK's bridge (Adunion4Unity). No ad network or store is reached here:
// ads and videos have nothing to show, a finished video answers "1" as the native side's message would,
// and the store never answers a purchase (unpaid).
using System;
using UnityEngine;

public class Adunion4Unity
{
	private static Adunion4Unity instance;
	public static Adunion4Unity Instance { get { return instance ?? (instance = new Adunion4Unity()); } }

	// The video icon's tap area, in screen pixels from the bottom-left corner (the top-right corner).
	public const int IconSize = 96;

	public bool videoIconShown;

	public void ShowVideoIcon() { videoIconShown = true; }
	public void ShowVideoIcon(int type) { videoIconShown = true; }
	public void ShowVideoIcon(string icon) { videoIconShown = true; }
	public void HiddenVideoIcon() { videoIconShown = false; }

	// The delay is the game's own (AdVedioCallBack); the SDK hands the call on as a message.
	public void ShowDelayFullScreen(string adNumber) { SendToGame("ShowDelayFullScreen", adNumber); }
	public void CancelPauseAd() { SendToGame("CancelPauseAd", null); }

	public void ShowFullScreenAd(string adNumber) { }

	public bool CheckInVideoIconArea()
	{
		if (!videoIconShown || Input.touchCount == 0)
			return false;
		Touch t = Input.GetTouch(0);
		return t.phase == TouchPhase.Began && t.position.x >= Screen.width - IconSize && t.position.y >= Screen.height - IconSize;
	}

	// The video plays to its end at once; the result reaches the game's callback object.
	public void ShowVideoAd(string adNumber)
	{
		SendToGame("handleResult", "1");
	}

	public void ShowVideoRewardDlg(int num) { }
	public void ShowVideoRewardDlg(int num, bool iscoin) { }

	// The store answers unpaid: nothing is bought and AdPayCallback is never called.
	public void Pay(int id, string payString) { }
	public string GetPayString(int id) { return "sku" + id; }

	public long GetFakeServerTime() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

	// One bonus a calendar day, kept in PlayerPrefs.
	public bool IsCanShowDailyBonus() { return PlayerPrefs.GetString("sdk_bonusdate", "") != DateTime.Now.ToString("yyyyMMdd"); }
	public int GetDailyBonusDay() { return PlayerPrefs.GetInt("sdk_bonusday", 0); }
	public void SetDailyBonusDayAndTime()
	{
		PlayerPrefs.SetInt("sdk_bonusday", GetDailyBonusDay() + 1);
		PlayerPrefs.SetString("sdk_bonusdate", DateTime.Now.ToString("yyyyMMdd"));
	}

	private static void SendToGame(string method, object arg)
	{
		GameObject target = GameObject.Find("AdVedioCallBack");
		if (target != null)
			target.SendMessage(method, arg);
	}
}
