/*
 * Ordered list of level configs in one asset loaded lazily from Resources, with lookup by index.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game Config/Level Setting")]
public class LevelSetting : ScriptableObject
{
    private static LevelSetting _Instance;
    public LevelConfig[] levels;


    public static LevelSetting Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = Resources.Load<LevelSetting>("Level Setting");
            }
            return _Instance;
        }
    }

    public LevelConfig GetLevelByIndex(int index)
    {
        // Indexes past the end go back to the first level: with 5 levels, index 5 or 7 returns
        // levels[0].
        if(index >= levels.Length)
        {
            index = 0;
        }
        return levels[index];
    }

    [ContextMenu("Load Config")]
    private void LoadConfig()
    {
    }
}
