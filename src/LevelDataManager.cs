using UnityEngine;

/// <summary>
/// Each level's play record (LevelData), kept in PlayerLevelData and saved as JSON through
/// GameData.SetLevelData after every change.
/// </summary>
public class LevelDataManager : MonoBehaviour
{
	public static LevelDataManager Instance { get; private set; }

	private PlayerLevelData m_Data;

	private void Awake()
	{
		Instance = this;

		string json = GameData.GetLevelData();
		m_Data = string.IsNullOrEmpty(json) ? new PlayerLevelData() : JsonUtility.FromJson<PlayerLevelData>(json);
	}

	private LevelData GetData(int index)
	{
		LevelData data;
		if (!m_Data.Dic_Data.TryGetValue(index, out data))
		{
			// -1 marks a level not cleared yet.
			data = new LevelData(index);
			data.FirstClearTimes = -1;
			m_Data.Dic_Data[index] = data;
		}
		return data;
	}

	private void Save()
	{
		GameData.SetLevelData(JsonUtility.ToJson(m_Data));
	}

	public void AddPlayTimes(int index)
	{
		GetData(index).TotalTimes++;
		Save();
	}

	public int GetTotalTimes(int index)
	{
		return GetData(index).TotalTimes;
	}

	public int GetFirstClearTimes(int index)
	{
		return GetData(index).FirstClearTimes;
	}

	/// <summary>
	/// The first clear sets FirstClearTimes to 1; it stays 1 after later clears.
	/// </summary>
	public void SetLevelClear(int index)
	{
		LevelData data = GetData(index);
		data.IsClear = true;
		data.FirstClearTimes = 1;
		Save();
	}
}
