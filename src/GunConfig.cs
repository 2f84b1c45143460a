/*
 * Data asset naming the GunUnit prefab used for one gun.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game Config/Gun Config")]
public class GunConfig : ScriptableObject
{
    public GunUnit Prefab;
}
