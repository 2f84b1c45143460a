/*
 * Holds the default gun and the list of available guns in one asset, loaded lazily from Resources
 * under the name "Gun Setting".
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game Config/Gun Setting")]
public class GunSetting : ScriptableObject
{
    private static GunSetting _Instance;

    public GunConfig DefaultGun;
    public GunConfig[] m_Guns;

    public static GunSetting Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = Resources.Load<GunSetting>("Gun Setting");
            }
            return _Instance;
        }
    }

    [ContextMenu("Load Config")]
    private void LoadConfig()
    {

    }
}
