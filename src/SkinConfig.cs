/*
 * One skin's shop type, prefab, icon and price; its key is the asset name.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game Config/Skin Config")]
public class SkinConfig : ScriptableObject
{
    public ESkinType ShopType;
    public GameObject Prefab;

    //UI
    public Sprite Icon;
    public int Price;

    public string Key { get {
            return name;
        } }
}
