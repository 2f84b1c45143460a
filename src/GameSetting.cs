/*
 * Central game settings asset, loaded lazily from Resources and read through static properties:
 * prefab and material bindings, camera direction and speeds, bullet speed and bullet-time scale,
 * and test toggles. It also works out the platform build from package checks.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game Config/Game Setting")]
public class GameSetting : ScriptableObject
{
    private static GameSetting _Instance;

    [Header("Binding Obj")]
    public Material m_SliceMaterial;
    public GameObject m_ObjBullet;
    public GameObject m_ObjCrosshair;
    public GameObject m_ObjShootPos;

    [Header("Camera")]
    [SerializeField]
    private Vector3 m_CameraDir;

    [SerializeField]
    private float m_BulletTimeScale = 0.1f;
    [SerializeField]
    private float m_BulletSpeed = 20;
    [SerializeField]
    private float m_CameraLerpSpeed = 10;
    [SerializeField]
    private float m_CameraFOVSpeed = 10;

    [SerializeField]
    private bool m_Test_GDPR;
    [SerializeField]
    private bool m_Test_FPS;
    [SerializeField]
    private bool m_Test_ShowGMTools;
    [SerializeField]
    private bool m_Test_IphoneXUI;
    [SerializeField]
    private bool m_Test_UnityLog;
    [SerializeField]
    private bool m_Test_FakeSubscription;
    [SerializeField]
    private bool m_Test_UIManagerNotLoad;

    [SerializeField]
    private bool m_Test_IsTestLevel;
    [SerializeField]
    private LevelConfig m_Test_TestLevel;

    [Header("Test Setting")]
    [SerializeField]
    private SystemLanguage m_TestLanguage = SystemLanguage.English;

    [Space]
    [SerializeField]
    private PlatformVersion m_PlatformVersion;

    public static GameSetting Instance
    {
        get
        {
            if (_Instance == null)
            {
                // Loaded from a Resources asset named "Game Setting"; while none is found, each
                // access loads again and the static getters below throw on the null instance.
                _Instance = Resources.Load<GameSetting>("Game Setting");
            }
            return _Instance;
        }
    }

    /// <summary>
    /// Static shortcuts so callers read settings without holding the asset; each one goes through
    /// Instance.
    /// </summary>
    public static float BulletTimeScale { get { return Instance.m_BulletTimeScale; } }
    public static float BulletSpeed { get { return Instance.m_BulletSpeed; } }
    public static Material SliceMaterial { get { return Instance.m_SliceMaterial; } }
    public static GameObject ObjBullet { get { return Instance.m_ObjBullet; } }
    public static GameObject ObjCrosshair { get { return Instance.m_ObjCrosshair; } }
    public static GameObject ObjShootPos { get { return Instance.m_ObjShootPos; } }
    public static Vector3 CameraDir { get { return Instance.m_CameraDir; } }
    public static float CameraLerpSpeed { get { return Instance.m_CameraLerpSpeed; } }
    public static float CameraFOVSpeed { get { return Instance.m_CameraFOVSpeed; } }

    #region Test
    [ContextMenu("Save Camera Data")]
    private void SaveCameraData()
    {
        PlayerController player = GameObject.FindObjectOfType<PlayerController>();
        m_CameraDir = Camera.main.transform.position - player.transform.position;
    }

    public static bool Test_UnityLog { get { return Instance.m_Test_UnityLog; } }
    public static bool Test_ShowGMTools { get { return false; } }
    public static bool TestGDPR { get { return Instance.m_Test_GDPR; } }
    public static bool ShowFPS { get { return Instance.m_Test_FPS; } }
    public static bool TestIphoneXUI { get { return Instance.m_Test_IphoneXUI; } }
    public static bool Test_FakeSubscription { get { return Instance.m_Test_FakeSubscription; } }
    public static bool Test_UIManagerNotLoad { get { return Instance.m_Test_UIManagerNotLoad; } }
    public static bool Test_IsTestLevel { get { return Instance.m_Test_IsTestLevel; } }
    public static LevelConfig Test_TestLevel { get { return Instance.m_Test_TestLevel; } }
    public static SystemLanguage TestLanguage { get { return Instance.m_TestLanguage; } }
    #endregion

    public static PlatformVersion AppPlatform
    {
        get
        {
            // Audit packages take precedence over domestic ad packages; anything else counts as
            // international.
            if (Common.IsAuditPackage())
            {
                return PlatformVersion.ChineseAudit;
            }
            else if (Common.IsDomesticAdPackage())
            {
                return PlatformVersion.ChineseAndroid;
            }
            else
            {
                return PlatformVersion.International;
            }
        }
    }
}
