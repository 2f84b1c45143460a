using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SkinOwnData
{
	public string Key;
	public ESkinLimitType LimitType;
	public int LimitValue;
	public ESkinUnlockTypeMT UnlockType;
	public int UnlockValue;
}

[Serializable]
public class PlayerSkinData
{
	public List<SkinOwnData> List_Data = new List<SkinOwnData>();
}

/// <summary>
/// The skins the player owns, saved as JSON through GameData.SetSkinOwn.
/// </summary>
public class SkinManager
{
	private static SkinManager _Instance;
	public static SkinManager Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = new SkinManager();
			}
			return _Instance;
		}
	}

	/// <summary>
	/// Records the skin as owned; a skin already owned is not added twice.
	/// </summary>
	public void AddSkin(ESkinLimitType limitType, string key, int limitValue, ESkinUnlockTypeMT unlockType, int unlockValue)
	{
		string json = GameData.GetSkinOwn();
		PlayerSkinData data = string.IsNullOrEmpty(json) ? new PlayerSkinData() : JsonUtility.FromJson<PlayerSkinData>(json);
		if (data.List_Data.Exists(x => x.Key == key))
		{
			return;
		}
		data.List_Data.Add(new SkinOwnData { Key = key, LimitType = limitType, LimitValue = limitValue, UnlockType = unlockType, UnlockValue = unlockValue });
		GameData.SetSkinOwn(JsonUtility.ToJson(data));
	}
}
