/*
 * Shows one bullet icon whose state lives only in the sprite its Image holds: unused normal,
 * unused golden, or used.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayBullet : MonoBehaviour
{
    public Image Im_Icon;
    public Sprite[] Sp_Icon;

    /// <summary>
    /// default,normal,golden
    /// </summary>
    /// <param name="isGolden"></param>
    public void Init(bool isGolden)
    {
        // Sp_Icon needs at least three sprites.
        Im_Icon.sprite = Sp_Icon[isGolden? 2: 1];
    }

    public bool IsUsed
    {
        get {
            // Compares sprite references, so a bullet counts as used only after SetUse has set
            // sprite 0.
            return Im_Icon.sprite == Sp_Icon[0];
        }
    }

    public void SetUse()
    {
        Im_Icon.sprite = Sp_Icon[0];
    }
}
