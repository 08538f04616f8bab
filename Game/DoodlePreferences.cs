/*
 * Keeps a sale deadline and a sale purchase count in PlayerPrefs. init runs once: on first launch
 * it sets the deadline two days ahead and clears the first-open flag; later launches read the
 * stored deadline and make a new two-day one if it cannot be parsed. The count getter and setter
 * call init first.
 */
using System;
using UnityEngine;

public class DoodlePreferences
{
	public const long DAY = TimeSpan.TicksPerDay;
	
	public static bool isFirstOpen;
	
	private static long timeOnSale;
	
	private static int OnSaleBuyCount;
	
	private static bool initialized = false;

	public static long GetTimeOnSaleLeft()
	{
		// Tick difference divided by ticks per second gives whole seconds left; it goes negative
		// once the deadline has passed.
		return (timeOnSale - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
	}

	public static void init()
	{
		if (initialized)
		{
			return;
		}
		initialized = true;
		isFirstOpen = PlayerPrefs.GetInt("firstOpen", 1) == 1;
		if (isFirstOpen)
		{
			timeOnSale = DateTime.Now.Ticks + 2 * DAY;
			PlayerPrefs.SetString("timeOnSale", timeOnSale.ToString());
			PlayerPrefs.SetInt("firstOpen", 0);
		}
		else
		{
			try
			{
				// long.Parse throws on a missing or malformed value; the catch below then stores a
				// fresh deadline.
				timeOnSale = long.Parse(PlayerPrefs.GetString("timeOnSale"));
			}
			catch (Exception e)
			{
				Debug.Log(e.StackTrace);
				timeOnSale = DateTime.Now.Ticks + 2 * DAY;
				PlayerPrefs.SetString("timeOnSale", timeOnSale.ToString());
			}
		}
		OnSaleBuyCount = PlayerPrefs.GetInt("OnSaleBuyCount", 0);
	}

	public static int GetOnSaleBuyCount()
	{
		if (!initialized)
		{
			init();
		}
		return OnSaleBuyCount;
	}

	public static void SetOnSaleBuyCount(int count)
	{
		if (!initialized)
		{
			init();
		}
		OnSaleBuyCount = count;
		PlayerPrefs.SetInt("OnSaleBuyCount", OnSaleBuyCount);
	}
}
