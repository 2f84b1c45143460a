/*
 * Holds the default skin and the skin pages, and flattens every page's skins into one cached array
 * for lookup by key or position.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Game Config/Skin Setting")]
public class SkinSetting : ScriptableObject
{
    private static SkinSetting _Instance;

    public SkinConfig DefaultSkin;

    [Space]
    public SkinPageConfig[] pages;

    private SkinConfig[] allSkins;

    public static SkinSetting Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = Resources.Load<SkinSetting>("Skin Setting");
            }
            return _Instance;
        }
    }

    public SkinConfig[] Skins
    {
        get
        {
            // Built once on first access by joining the pages in order, so later edits to the
            // pages are not reflected; if page 0 has nine skins, page 1's start at index 9.
            if(allSkins == null)
            {
                List<SkinConfig> skins = new List<SkinConfig>();
                for (int i = 0; i < pages.Length; i++)
                {
                    for (int k = 0; k < pages[i].skins.Length; k++)
                    {
                        skins.Add(pages[i].skins[k]);
                    }
                }
                allSkins = skins.ToArray();
            }
            return allSkins;
        }
    }

    public SkinConfig GetSkinData(string key)
    {
        foreach (var skin in Skins)
        {
            if (skin.Key == key)
            {
                return skin;
            }
        }
        return null;
    }

    public int GetSkinIndex(string key)
    {
        for (int i = 0; i < Skins.Length; i++)
        {
            if (Skins[i].Key == key)
            {
                return i;
            }
        }
        // A missing key returns 0, the first skin's index, so callers can't tell a miss from the
        // first skin.
        return 0;
    }
}
