/*
 * Theme data asset: two prefabs, three sprites, a 0–100 progress value, and its asset name as key.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game Config/Theme Config")]
public class ThemeConfig : ScriptableObject
{
    public GameObject Prefab;
    public GameObject PrefabLarge;
    public Sprite Background;
    public Sprite Icon;
    public Sprite Preview;
    [Range(0,100)]
    public int AddProgress;

    public string Key { get { return name; } }
}
