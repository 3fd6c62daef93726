/*
 * Holds the current level's tallies and timers as static fields that any script can read or
 * change. It adds coin gains to the saved gold-coin total as well. It turns second counts into
 * minutes:seconds.hundredths text through one formatter.
 */
using UnityEngine;
using System.Globalization;

public static class Counter
{
	public static int level;
	public static int roundCounter;
	public static int roundHits;
	public static int score;
	public static int shots;
	public static int faults;
	public static int targetMisses;
	public static int machinegunMisses;
	public static int levelCoins;

	public static float timer;
	public static float timerCoin;

	public static void UpdateCoins (int points)
	{
		levelCoins += points;
		PlayerPrefs.SetInt ("goldCoins", PlayerPrefs.GetInt ("goldCoins") + points);
	}

	//seconds as minutes:seconds.hundredths, e.g. 0:24.21
	public static string TimeConverter (string seconds)
	{
		return Format (double.Parse (seconds, CultureInfo.InvariantCulture));
	}

	//difference time - previous in the same form
	public static string TimeConverter (string time, string previous)
	{
		return Format (double.Parse (time, CultureInfo.InvariantCulture) - double.Parse (previous, CultureInfo.InvariantCulture));
	}

	public static string GameTime ()
	{
		return Format (timer);
	}

	private static string Format (double seconds)
	{
		// Rounding to whole hundredths first keeps the carries right: 84.216 s becomes 8422, so
		// 8422 / 6000 = 1 minute, 8422 / 100 % 60 = 24 seconds and 8422 % 100 = 22, shown as
		// "1:24.22".
		int hundredths = (int)System.Math.Round (seconds * 100);
		return hundredths / 6000 + ":" + (hundredths / 100 % 60).ToString ("00") + "." + (hundredths % 100).ToString ("00");
	}
}
