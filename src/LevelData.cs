/*
 * Per-level progress records; PlayerLevelData keeps them in a dictionary by key while Unity
 * serializes them through a list.
 */
using TORVILOR;
using System.Collections.Generic;
using System;
using UnityEngine;

[System.Serializable]
public class LevelData
{
	public int Key;
	public int TotalTimes;      //本关总共的挑战次数
	public int FirstClearTimes;//本关首通次数(首次通过,无论多少次都为 1;若为 -1,表示尚未通过)
	public bool IsClear;        //是否通关


	public LevelData(int key)
	{
		Key = key;
	}

}


[Serializable]
public class PlayerLevelData : ISerializationCallbackReceiver
{
	[SerializeField]
	private List<LevelData> List_Data = new List<LevelData>();
	public Dictionary<int, LevelData> Dic_Data = new Dictionary<int, LevelData>();

	public void OnBeforeSerialize()
	{
		List_Data = new List<LevelData>(Dic_Data.Values);
	}

	/// <summary>
	/// Entries are written over the existing dictionary, so a repeated key keeps the last record.
	/// </summary>
	public void OnAfterDeserialize()
	{
		foreach (var item in List_Data)
		{
			Dic_Data[item.Key] = item;
		}
	}
}
