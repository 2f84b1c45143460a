/*
 * Per-level data asset; SceneName is the asset's own name, so renaming the asset changes the scene
 * it points to.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game Config/Level Config")]
public class LevelConfig : ScriptableObject
{
    public int Index;
    public bool ShowHintAim;
    public float CrosshairSpeed = 1;
    public int BulletTotal = 10;

    public int[] Star = new int[3];

    public string SceneName { get { return name; } }
}
