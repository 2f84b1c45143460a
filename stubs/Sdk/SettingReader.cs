// Stand-in for the company SDK's settings asset and its reader (TORVILOR): loaded once from Resources.
using UnityEngine;

namespace TORVILOR
{
    /// <summary>
    /// Reads the asset named after TAsset from Resources (which loads it once).
    /// </summary>
    public class IScriptableObjectReader<TReader, TAsset> where TAsset : UnityEngine.ScriptableObject
    {
        public static TAsset ScriptableObject
        {
            get { return Resources.Load<TAsset>(typeof(TAsset).Name); }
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
