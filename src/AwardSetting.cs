/*
 * Groups award configs by source (turntable, login, key) in one asset loaded from Resources on
 * first access, and defines MinMaxInt, an inclusive random integer range.
 */
using UnityEngine;

using Random = UnityEngine.Random;

[CreateAssetMenu(menuName = "Game Config/Award Setting")]
public class AwardSetting : ScriptableObject
{
    private static AwardSetting _Instance;

    [Header("Turntable")]
    public AwardConfig[] Turntable_Coin;
    public AwardConfig[] Turntable_Skin;
    [Header("Login")]
    public AwardConfig[] LoginAward;
    public AwardConfig LoginSkinReplace;
    [Header("Key")]
    public AwardConfig[] Key_Coin;
    public AwardConfig[] Key_Skin;

    public static AwardSetting Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = Resources.Load<AwardSetting>("Award Setting");
            }
            return _Instance;
        }
    }

    private AwardConfig FindAwardSkin(string key)
    {
        for (int i = 0; i < Turntable_Skin.Length; i++)
        {
            var config = Turntable_Skin[i];
            // The first turntable award whose skin key (the skin asset's name) matches wins; null
            // when none does.
            if(config.Skin.Key == key)
            {
                return config;
            }
        }

        return null;
    }
}

[System.Serializable]
public struct MinMaxInt
{
    public int Min;
    public int Max;

    public int GetRandom()
    {
        // Integer Random.Range excludes its upper bound, so Max + 1 makes Max reachable: Min 2,
        // Max 4 gives 2, 3 or 4.
        return Random.Range(Min, Max + 1);
    }
}
