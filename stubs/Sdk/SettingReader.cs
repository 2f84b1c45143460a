// Stand-in for the company SDK's settings asset and its reader (TORVILOR): loaded once from Resources.
using UnityEngine;

namespace TORVILOR
{
    /// <summary>
    /// Reads the asset named after TAsset from Resources, once.
    /// </summary>
    public class IScriptableObjectReader<TReader, TAsset> where TAsset : UnityEngine.ScriptableObject
    {
        private static TAsset s_Asset;

        public static TAsset ScriptableObject
        {
            get
            {
                if (s_Asset == null)
                {
                    s_Asset = Resources.Load<TAsset>(typeof(TAsset).Name);
                }
                return s_Asset;
            }
        }
    }

    public class SettingReader : IScriptableObjectReader<SettingReader, SettingAsset>
    {
    }

    public class SettingAsset : UnityEngine.ScriptableObject
    {
        public SystemLanguage Language = SystemLanguage.English;
        public bool IsAuditPackage;
        public bool IsDomesticAdPackage;
    }
}
