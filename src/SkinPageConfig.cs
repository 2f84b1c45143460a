/*
 * One shop page: its type, localized title, a value and a skin array that starts with nine slots.
 */
using UI.Localization;
using UnityEngine;
using UnityEngine.Events;

[CreateAssetMenu(menuName = "Game Config/Skin Page Config")]
public class SkinPageConfig : ScriptableObject
{
    public ESkinPageType pageType;

    public LocalizatoinConfig title;
    public int value;

    public SkinConfig[] skins = new SkinConfig[9];
}
