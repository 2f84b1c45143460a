/*
 * Holds the default theme and all themes in one lazily loaded Resources asset, with lookup by key.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game Config/Theme Setting")]
public class ThemeSetting : ScriptableObject
{
    private static ThemeSetting _Instance;

    public ThemeConfig DefaultTheme;
    public ThemeConfig[] themes;

    public static ThemeSetting Instance
    {
        get
        {
            if(_Instance == null)
            {
                _Instance = Resources.Load<ThemeSetting>("Theme Setting");
            }
            return _Instance;
        }
    }

    public ThemeConfig GetConfig(string key)
    {
        // Linear search by asset name; the first match wins, and null means no theme has that key.
        for (int i = 0; i < themes.Length; i++)
        {
            if(themes[i].Key == key)
            {
                return themes[i];
            }
        }
        return null;
    }
}
