/*
 * Loads sprite atlases from Resources/UI/Atlas by enum name on first request, caches them and
 * returns sprites by name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.U2D;

public class UGUIAtlas
{
    private static Dictionary<AtlasType, SpriteAtlas> atlas = new Dictionary<AtlasType, SpriteAtlas>();

    public enum AtlasType
    {
        Game,
    }

    public static Sprite GetSprite(AtlasType type, string name)
    {
        if (!atlas.ContainsKey(type))
        {
            // Game loads "UI/Atlas/Game"; a failed load caches null.
            atlas[type] = Resources.Load<SpriteAtlas>($"UI/Atlas/{type}");
        }

        return atlas[type].GetSprite(name);
    }
}
