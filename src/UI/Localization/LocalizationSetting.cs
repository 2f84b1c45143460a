/*
 * Provides localized text in two layers: LocalizationObject maps languages to fields tagged with
 * LocalizationFieldAttribute and reads them by reflection, choosing Chinese or English from the
 * settings asset's language, while the LocalizationSetting asset is loaded once from Resources and
 * indexes its configs by name for key lookups.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TORVILOR;
using UI.Localization;
using UnityEngine;

namespace UI.Localization
{
    /// <summary>
    /// ie [LocalizationField(SystemLanguage.Unknown)]
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizationFieldAttribute : Attribute
    {

        public SystemLanguage SystemLanguage;

        public LocalizationFieldAttribute(SystemLanguage systemLanguage) {
            SystemLanguage = systemLanguage;
        }

    }

    public abstract class LocalizationObject<TValue> : ScriptableObject
    {

        public abstract SystemLanguage DefaultLanguage { get; }

        protected abstract Dictionary<SystemLanguage, FieldInfo> TranslationFieldMap { get; }

        protected static Dictionary<SystemLanguage, FieldInfo> CreateTranslationFieldMap<TLocalizedObject>()
        {
			// Only non-static public fields of exactly TValue that carry the attribute are mapped;
			// two fields tagged with the same language make ToDictionary throw.
			return typeof(TLocalizedObject).GetFields().Where(fi => !fi.IsStatic && fi.FieldType == typeof(TValue)).Select(fi => new {
					fieldInfo = fi,
					attribute = Attribute.GetCustomAttribute(fi, typeof(LocalizationFieldAttribute)) as LocalizationFieldAttribute //localize part of annotation
				})
				.Where(o => o.attribute != null)
				.ToDictionary(o => o.attribute.SystemLanguage, o => o.fieldInfo);
        }
        public TValue GetTranslation() {
            // All three Chinese variants share the Chinese field; every other language reads
            // English.
            switch (IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language) {
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.ChineseTraditional:
				case SystemLanguage.Chinese:
                    return GetTranslation(SystemLanguage.Chinese);
                default:
                    return GetTranslation(SystemLanguage.English);
            }
        }

        public TValue GetTranslation(SystemLanguage language) {

            FieldInfo fieldInfo;
            // An unmapped language falls back to DefaultLanguage; if that is unmapped too, the
            // indexer throws KeyNotFoundException.
            if (TranslationFieldMap.TryGetValue(language, out fieldInfo) == false) {
                fieldInfo = TranslationFieldMap[DefaultLanguage];
            }
            return (TValue)fieldInfo.GetValue(this);

        }
        
        public void SetTranslation(SystemLanguage language, TValue value) {
            FieldInfo fieldInfo;
            // Languages with no tagged field are ignored without error.
            if (TranslationFieldMap.TryGetValue(language, out fieldInfo)) {
                fieldInfo.SetValue(this, value);
            }
        }

        /// <summary>
        /// Lets an instance be used wherever a TValue is expected, resolved for the current setting
        /// language.
        /// </summary>
        public static implicit operator TValue(LocalizationObject<TValue> localizedObject) {
            return localizedObject.GetTranslation();
        }

    }

}
[CreateAssetMenu(menuName = "Game Config/Localization Setting")]
public class LocalizationSetting : ScriptableObject {
    public static LocalizationSetting Instance {
        get {
            // Unity's null check also reloads the asset if the cached instance was destroyed.
            if(_Instance == null)
            {
				_Instance = Resources.Load<LocalizationSetting>("Localization Setting");
            }
			return _Instance;
        }
    }

    #region Config

    [SerializeField]
    private List<LocalizatoinConfig> m_Configs = new List<LocalizatoinConfig>();

    #endregion

    private Dictionary<string, LocalizatoinConfig> Dic_Config = new Dictionary<string, LocalizatoinConfig>();
    
    private const string LOCALIZATION_LOST = "Error-Localization Lost: ";
    private static LocalizationSetting _Instance = null;

    private void OnEnable()
    {
        // Built only when the asset is enabled, so later list changes are not seen by GetString; a
        // later config with the same name overwrites an earlier one.
        m_Configs.ForEach(x => Dic_Config[x.name] = x);
    }

	#region Operate


	public string GetString(string key)
    {
        if (Dic_Config.ContainsKey(key))
        {
            // The config is returned through its implicit conversion to string.
            return Dic_Config[key];
        }
        Debug.LogError(LOCALIZATION_LOST + ": " + key);
        // Returning the key keeps UI text non-empty and makes the missing entry visible on screen.
        return key;
    }

    public LocalizatoinConfig GetConfig(string txt)
    {
        // Linear scan over the list, matching either language's text; the first match wins,
        // otherwise null.
        foreach (var config in m_Configs)
        {
            if (config.Chinese == txt|| config.English == txt)
            {
                return config;
            }
        }
        return null;
    }

    public void AddConfig(LocalizatoinConfig config)
    {
    }

    public void RemoveConfig(LocalizatoinConfig config)
    {
    }

    [ContextMenu("Sort")]
    void SortByID()
    {
	}

    #endregion

    #region Debug

    public void CheckNullValue()
    {
    }

    [ContextMenu("Load All")]
    public void LoadAll(){
    }

    #endregion
}
