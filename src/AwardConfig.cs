/*
 * Data asset for one award: its type, a 0–100 weight, amount, icon, optional skin and a chest
 * flag.
 */
using UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[CreateAssetMenu(menuName = "Game Config/Award Config")]
public class AwardConfig : ScriptableObject
{
    public EAwarType AwardType;
    [Range(0, 100)]
    public int Weight;
    public int Value;
    public Sprite Icon;
    public SkinConfig Skin;
    public bool IsChestAward;
}
