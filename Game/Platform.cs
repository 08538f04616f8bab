/*
 * Singleton bridge from the game to native Android methods and to Adunion4Unity. Instance returns
 * the existing object or creates a persistent one; Awake destroys duplicates, then runs Init and
 * CreateBilling. Most static methods call a named Java method on currentActivity only when it is
 * non-null. Init sets currentActivity to null, and every call guarded by that check does nothing
 * while it stays null. Billing pays through Adunion4Unity and registers OnPurchaseSuccess, which
 * turns the returned SKU into coins, diamonds or a sale bundle.
 */
using UnityEngine;
using System.Collections;

public class Platform : MonoBehaviour
{
	/// <summary>
	/// Fourteen entries, the same count as coinSkus.
	/// </summary>
	public static bool[] adsFree = new bool[]{false, true, true, true, true, true, false, true, true, true, true, true, true, true };
	
	public static string[] notification = new string[]
	{
		"Enemy is coming! Ready for fight!", 
		"Your power is full, don't waste it!", 
		"Hey! Take these daily reward!", 
		"Hey soldier! New mission! Don't be lazy!"
	};
	
	/// <summary>
	/// Set once Update has hidden the fake loading screen, so HideFakeLoading runs only once while
	/// the app runs.
	/// </summary>
	public static bool IsHaveshowFakeLoadingover = false;
	
	/// <summary>
	/// Number of frames Update has counted while waiting to hide the fake loading screen.
	/// </summary>
	private int timecount;
	
	/// <summary>
	/// Order matters: indexes 0-5 grant money, 6-11 grant diamonds and 12-13 go to ForSaleGive; the
	/// first twelve line up with coinCount.
	/// </summary>
	public static string[] coinSkus = new string[]
	{
		"coin_199", "coin_499", "coin_999", "coin_1999", "coin_4999", "coin_9999",
		"gold_199", "gold_499", "gold_999", "gold_1999", "gold_4999", "gold_9999",
		"sale_499", "sale_999"
	};
	/// <summary>
	/// coinCount[i] is the amount for coinSkus[i]; it has only twelve entries, so the sale indexes
	/// never read it.
	/// </summary>
	public static int[] coinCount = new int[]{5000, 13000, 30000, 65000, 170000, 350000, 50, 130, 300, 650, 1700, 3500};
	
	public static AndroidJavaClass  jc;

	public static AndroidJavaObject  currentActivity;

	public void OnPurchaseSuccess(string skuId)
	{		
		// A null SKU is ignored, and an unknown SKU matches nothing, so nothing is granted.
		if (skuId != null)
		{
			for (int i = 0; i < coinSkus.Length; ++i)
			{
				if (skuId.Equals(coinSkus[i]))
				{
					// Examples: "coin_499" is index 1, giving AddMoney(13000); "gold_999" is index
					// 8, giving AddDiamond(300); "sale_499" is index 12, giving ForSaleGive(12).
					if (i < 6)
					{
						MenuPlayerprefs.instance.AddMoney(coinCount[i], false);
					}
					else if (i < 12)
					{
						MenuPlayerprefs.instance.AddDiamond(coinCount[i], false);
					}
					else
					{
						MenuPlayerprefs.instance.ForSaleGive(i);
					}
					// Runs only for the first matching SKU; the break stops the search.
					MenuUIController.instance.chargeui.setAdfree();
					flurryEvent_onCharge(i);
					break;
				}
			}
		}
	}
	
	public void HideFullScreenSmallFromAndroid()
	{
		// Does something only while a menu back controller exists and its state is the exit UI;
		// the exit panel is then moved to its closed position.
		if (MenuBackController.instance != null && MenuBackController.instance.curstate == MenuUIState.exitui)
		{
			MenuUIController.instance.exitui.setclosepos();
		}
	}
	
	/**
	 * 单例
	 */
	private static Platform _instance;

	/// <summary>
	/// Lazy lookup: it first searches the scene, and only if none is found creates a new
	/// GameObject. Because _instance is already set before the explicit Awake call, that call goes
	/// straight to Init and CreateBilling.
	/// </summary>
	public static Platform Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(Platform)) as Platform;
				if (_instance == null)
				{
					_instance = new GameObject("Platform").AddComponent<Platform>();
					_instance.Awake();
					DontDestroyOnLoad(_instance.gameObject);
				}
			}
			return _instance;
		}
	}

	void Awake()
	{
		// The first instance claims the slot and survives scene loads; any later one destroys its
		// own GameObject and skips setup.
		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(gameObject);
		} else
		{
			if (_instance != this)
			{
				Destroy(gameObject);
				return;
			}
		}

		Init();
		CreateBilling();
	}
	
	void Update()
	{
		if (!IsHaveshowFakeLoadingover)
		{
			timecount ++;
			// GetTimeLeft always returns -1, so this condition holds on the 31st Update and the
			// loading screen is hidden then.
			if ((GetTimeLeft() <= 0) && timecount > 30)
			{
				IsHaveshowFakeLoadingover = true;
				HideFakeLoading ();
			}
		}
	}

	/**
	 * 初始化
	 */
	private void Init()
	{
		// With no activity object, every method below that checks currentActivity does nothing.
		currentActivity = null;
	}

	/**
	 * Unity调用原生
	 */

	/*
	 * 总初始化
	 */
	public void CreateBilling()
	{
		if (currentActivity != null)
		{
			currentActivity.Call("internalCreateBilling");
		}
	}

	// 充值
	public static void Billing(int id)
	{
		// Sends the id and its pay string, then registers OnPurchaseSuccess on the singleton,
		// which is created if needed, to receive the purchased SKU.
		Adunion4Unity.Instance.Pay(id, Adunion4Unity.Instance.GetPayString(id));
		AdPayCallback.Instance.SetCallback(Platform.Instance.OnPurchaseSuccess);
	}

	/**
	 * 推广墙
	 */

	// 显示Feature列表
	public static void ShowFeatureView()
	{
		if (currentActivity != null)
		{
			currentActivity.Call ("internalShowFeatureView");
		}
	}

	// 隐藏Feature列表
	public static void HideFeatureView()
	{
		if (currentActivity != null)
		{
			currentActivity.Call ("internalHideFeatureView");
		}
	}

	// 加载好全屏小广告了嘛
	public static bool IsFullScreenSmallReady()
	{
		// Always true, whatever the native state.
		return true;
	}

	public static bool IsFullScreenSmallShowing()
	{
		if (currentActivity != null)
		{
			// Returns the Java method's bool; false when there is no activity object.
			return currentActivity.Call<bool>("internalIsFullScreenSmallShowing");
		}
		return false;
	}

	public static void ShowFullScreenExitSmall()
	{
		Debug.Log ("+++ ShowFullScreenExitSmall() : Void");
		// The Adunion4Unity call runs even without an activity object; only the Java call is
		// guarded.
		Adunion4Unity.Instance.ShowDelayFullScreen("13");
		if (currentActivity != null)
		{
			currentActivity.Call ("internalShowFullScreenExitSmall");
		}
	}

	public static void ShowFullScreenSmall()
	{
		Debug.Log ("+++ ShowFullScreenSmall() : Void");
		if (currentActivity != null)
		{
			currentActivity.Call ("internalShowFullScreenSmall");
		}
	}

	public static void HideFullScreenSmall()
	{
		if (currentActivity != null)
		{
			currentActivity.Call ("internalHideFullScreenSmall");
		}
	}

	/**
	 * 广告
	 */

	public static bool IsAdsFree()
	{
		if (currentActivity != null)
		{
			return currentActivity.Call<bool> ("internalIsAdsFree");
		}
		return false;
	}

	public static void SetAdsFree()
	{
		if (currentActivity != null)
		{
			currentActivity.Call ("setAdsFree", new object[] { true });
		}
	}

	// 限时
	public static long GetTimeLeft()
	{
		// Fixed at -1, so callers always see the time as already used up.
		return -1;
	}

	// 隐藏等待制
	public static void HideFakeLoading()
	{
		if (currentActivity != null)
		{
			currentActivity.Call ("internalHideFakeLoading");
		}
	}

	/**
	 * Web
	 */

	public static long GetServerTime()
	{
		return Adunion4Unity.Instance.GetFakeServerTime();
	}

	public static void ShowMoreGames()
	{
		if (currentActivity != null)
		{
			// Logs type -1, id 0 before opening the Java more-games call.
			flurryEvent_main(-1, 0);
			currentActivity.Call ("internalMoreGames");
		}
	}

	public static void Rating()
	{
		if (currentActivity != null)
		{
			currentActivity.Call ("internalRating");
		}
	}

	// 已签到
	public static int GetBonusCount()
	{
		// Returns the next bonus day number, for example day 2 gives 3, or -1 when the bonus
		// cannot be shown.
		if (Adunion4Unity.Instance.IsCanShowDailyBonus())
		{
			return Adunion4Unity.Instance.GetDailyBonusDay() + 1;
		}
		return -1;
	}

	// 已签到
	public static int GetBonusAlreadyGot()
	{
		return Adunion4Unity.Instance.GetDailyBonusDay();
	}

	// 已签到
	public static void SetBonusCount()
	{
		Adunion4Unity.Instance.SetDailyBonusDayAndTime();
	}

	/**
	 * 手机相关API
	 */

	// 手机名
	public static string GetPhoneModel()
	{
		if (currentActivity != null)
		{
			return currentActivity.Call<string> ("getModel");
		}
		// An empty string stands for "no model" when there is no activity object.
		return string.Empty;
	}

	public static void ShareImage(string imagePath, string text, int extraData)
	{
		if (currentActivity != null)
		{
			currentActivity.Call ("shareImage", new object[] { imagePath, text, extraData });
		}
	}

	public static void ToastLong(string toastString)
	{
		if (currentActivity != null)
		{
			currentActivity.Call ("showToastLong", new object[] { toastString });
		}
	}
	
	public static void ToastShort(string toastString)
	{
		if (currentActivity != null)
		{
			currentActivity.Call ("showToastShort", new object[] { toastString });
		}
	}

	/**
	 * 本地通知
	 */

	public static void setNotification(int id, int hasGetReward, long delay, string message)
	{
		if (currentActivity != null)
		{
			// A fixed title string goes between the delay and the message.
			currentActivity.Call("internalSetNotification", new object[] { id, hasGetReward, delay, "Sky Fighters", message });
		}
	}

	public static void cancelNotification(int id)
	{
		if (currentActivity != null)
		{
			currentActivity.Call ("internalCancelNotification", new object[] { id });
		}
	}

	public static void cancelAllNotification()
	{
		if (currentActivity != null)
		{
			// Cancels ids 0 through 6 only; other ids stay scheduled.
			for (int i = 0; i < 7; ++i)
			{
				cancelNotification(i);
			}
		}
	}

	/**
	 * Flurry
	 */
	public static void flurryEvent_guide_first(int id) {
		// Each flurryEvent_ method forwards its arguments as an object array to the Java method of
		// the same name, and only when an activity object exists.
		if (currentActivity != null)
			currentActivity.Call ("flurryEvent_guide_first", new object[] { id });
	}
	public static void flurryEvent_guide_first_game(int id) {
		if (currentActivity != null)
			currentActivity.Call ("flurryEvent_guide_first_game", new object[] { id });
	}
	public static void flurryEvent_guide_rate() {
		if (currentActivity != null)
			currentActivity.Call ("flurryEvent_guide_rate");
	}
	public static void flurryEvent_level(int level, int id) {
		if (currentActivity != null)
			currentActivity.Call ("flurryEvent_level", new object[] {level, id});
	}
	public static void flurryEvent_buylevel(int lv) {
		if (currentActivity != null)
			currentActivity.Call ("flurryEvent_buylevel", new object[] { lv});
	}
	public static void flurryEvent_challenge(int modeid, int type, int even) {
		if (currentActivity != null)
			currentActivity.Call ("flurryEvent_challenge", new object[] {modeid, type, even});
	}
	public static void flurryEvent_ffa(int rank) {
		if (currentActivity != null)
			currentActivity.Call ("flurryEvent_ffa", new object[] { rank });
	}
	public static void flurryEvent_sur(int wave) {
		if (currentActivity != null)
			currentActivity.Call ("flurryEvent_sur", new object[] { wave });
	}
	public static void flurryEvent_plane(int planeid) {
		if (currentActivity != null)
			currentActivity.Call ("flurryEvent_plane", new object[] { planeid });
	}
	public static void flurryEvent_store(int type, int weaponid, int even) {
		if (currentActivity != null)
			currentActivity.Call ("flurryEvent_store", new object[] { type, weaponid, even });
	}
	public static void flurryEvent_onCharge(int id) {
		if (currentActivity != null)
			currentActivity.Call ("flurryEvent_onCharge", new object[] { id });
	}
	public static void flurryEvent_achievement(int id, int star) {
		if (currentActivity != null)
			currentActivity.Call ("flurryEvent_achievement", new object[] { id, star });
	}
	public static void flurryEvent_main(int type, int id) {
		if (currentActivity != null)
			currentActivity.Call ("flurryEvent_main", new object[] { type, id });
	}
	public static void flurryEvent_box(int id) {
		if (currentActivity != null)
			currentActivity.Call ("flurryEvent_box", new object[] { id });
	}	
	public static void flurryEvent_dailytask(int id) {
		if (currentActivity != null)
			currentActivity.Call ("flurryEvent_dailytask", new object[] { id });
	}
	
	#region Take screenshot

	/// <summary>
	/// Must be run with StartCoroutine. onStart fires before the wait, and the end-of-frame wait is
	/// needed so ReadPixels reads the fully rendered frame.
	/// </summary>
	public IEnumerator TakeScreenshot(System.Action onStart, System.Action<string> onFinish)
	{
		if (onStart != null)
		{
			onStart();
		}

		yield return new WaitForEndOfFrame();

		Platform.ToastLong("Wait a moment, we are taking a photo..");

		// Take screenshot in Unity
		int width = Screen.width;
		int height = Screen.height;
		// Screen-sized RGB texture without mipmaps, filled from the back buffer.
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		byte[] screenshot = tex.EncodeToPNG();
		// The texture is only needed until it is encoded, so it is freed while the PNG bytes are
		// kept.
		Destroy(tex);

		// Save to persistentDataPath
		string imagePath = Application.persistentDataPath + "/" + System.DateTime.Now.ToFileTime() + ".png";
		// The file name comes from the current time as a file-time number, written under
		// persistentDataPath.
		System.IO.File.WriteAllBytes(imagePath, screenshot);

		if (onFinish != null)
		{
			// The caller gets the full path, which fits ShareImage's imagePath argument.
			onFinish(imagePath);
		}
	}

	#endregion

	public void OnApplicationQuit()
	{
		Destroy(gameObject);
		// Clearing the static reference keeps Instance from returning the destroyed object.
		_instance = null;
	}
}
