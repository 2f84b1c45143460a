/*
 * Static helpers that format second counts as clock strings, pick a random award index from
 * weights, and handle device checks, short-lived particles and vibration.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
 
public static class TUtility
{
	public static long TimestampNow
	{
		get
		{
			return MagicTavernHelper.ConvertToUnixTimestamp(DateTime.Now);
		}
	}

	public static string GetTimeLED_Min(int total)
	{
		int second = total % 60;
		// Minutes are not capped at 60: 3725 seconds gives "62:05".
		int min = total / 60;
		return string.Format("{0}:{1}", min.ToString().PadLeft(2, '0'), second.ToString().PadLeft(2, '0'));
	}

	public static string GetTimeLED_Hour(int total)
	{
		int hour = total / 3600;
		total = total % 3600;

		int min = total / 60;
		int sec = total % 60;
		return string.Format("{0}:{1}:{2}", hour.ToString().PadLeft(2, '0'), min.ToString().PadLeft(2, '0'), sec.ToString().PadLeft(2, '0'));
	}

	public static string GetTimeLED_Day(int total)
	{
		if (total < 0)
		{
			total = 0;
		}
		
		// e.g. 90061 seconds is 1 day with 3661 left, which is 1 hour, 1 minute and 1 second,
		// shown as the day count, the text under key "2087", then "01:01:01".
		int day = total / (24 * 3600);

		total = total % (24 * 3600);

		int hour = total / 3600;

		total = total % 3600;

		int min = total / 60;
		int sec = total % 60;
		return string.Format("{0}{1} {2}:{3}:{4}", day, LocalizationSetting.Instance.GetString("2087"), hour.ToString().PadLeft(2, '0'), min.ToString().PadLeft(2, '0'), sec.ToString().PadLeft(2, '0'));
	}

	public static string GetTimeLED_DayToHour(int total)
	{
		if (total < 0)
		{
			total = 0;
		}

		int day = total / (24 * 3600);
		// With a day or more left only the day count is shown; under a day it falls through to
		// hh:mm:ss.
		if (day > 0)
		{
			return string.Format("{0}{1}", day, LocalizationSetting.Instance.GetString("2087"));
		}

		total = total % (24 * 3600);

		int hour = total / 3600;

		total = total % 3600;

		int min = total / 60;
		int sec = total % 60;
		return string.Format("{0}:{1}:{2}", hour.ToString().PadLeft(2, '0'), min.ToString().PadLeft(2, '0'), sec.ToString().PadLeft(2, '0'));
	}

	public static int GetRandomAwardByWeight(AwardConfig[] awards)
	{
		int weightTotal = 1;
		foreach (AwardConfig cfg in awards)
		{
			weightTotal += cfg.Weight;
		}
		var RandomList = new List<KeyValuePair<int, int>>();
		for (int i = 0; i < awards.Length; i++)
		{
			// Each award scores its weight plus one times a random draw, and the highest score
			// wins; e.g. weights 3 and 0 give weightTotal 4 and draws in 0..3, so scores of 0..12
			// against 0..3. An empty array leaves the list empty and indexing it throws.
			int random = (awards[i].Weight + 1) * UnityEngine.Random.Range(0, weightTotal);
			RandomList.Add(new KeyValuePair<int, int>(i, random));
		}

		RandomList.Sort((kvp1, kvp2) => kvp2.Value - kvp1.Value);

		return RandomList[0].Key;
	}
    
    public static bool IsIphoneXSeries()
	{
		string type = WJUtils.GetDeviceType();

		if (type == "iPhoneX" || type == "iPhoneXS" || type == "iPhoneXSMax" || type == "iPhoneXR" || type == "iPhone11" || type == "iPhone11Pro" || type == "iPhone11ProMax")
		{
			return true;
		}
		return false;
	}

	public static ParticleSystem CreatParticle(string pName, Transform parent)
	{
		var _particle = MonoBehaviour.Instantiate(Resources.Load<ParticleSystem>("Particles/" + pName), parent);

		// The instance removes itself after the system's main duration, so callers need not clean
		// it up.
		MonoBehaviour.Destroy(_particle.gameObject, _particle.main.duration);

		return _particle;
	}

	public static void Vibrate(int intensity = 1)
	{
		if (!GameData.GetVibrate())
		{
			return;
		}
		WJUtils.PlayUIImpactFeedback(intensity);
	}
}
