/*
 * Defines a localization asset that holds English and Chinese strings, each field tagged with its
 * language. The base class reads translations through TranslationFieldMap, which returns one map
 * built for the type and shared by every asset. English is the default language. A context menu
 * registers the asset with the localization setting.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

using UnityEngine;

namespace UI.Localization
{
    [CreateAssetMenu(menuName = "Game Config/Localization Config")]
    public class LocalizatoinConfig : LocalizationObject<string>
    {

        public override SystemLanguage DefaultLanguage
        {
            get { return SystemLanguage.English; }
        }

        protected override Dictionary<SystemLanguage, FieldInfo> TranslationFieldMap
        {
            get { return FieldMap; }
        }

        /// <summary>
        /// Static, so the reflection that builds the map runs once for the type, not once per
        /// asset.
        /// </summary>
        private static readonly Dictionary<SystemLanguage, FieldInfo> FieldMap =
            CreateTranslationFieldMap<LocalizatoinConfig>();

        [LocalizationField(SystemLanguage.English)] [Multiline(10)]
        public string English;

        [LocalizationField(SystemLanguage.Chinese)]
        [Multiline(10)]
        public string Chinese;


        /// <summary>
        /// 添加验证方法。仅仅在编辑模式有效
        /// </summary>
        /// <param name="action"></param>
        [Conditional("UNITY_EDITOR")]
        public void AddValidateAction(Action action)
        {
        }

        /// <summary>
        /// 移除验证方法。仅仅在编辑模式有效
        /// </summary>
        /// <param name="action"></param>
        [Conditional("UNITY_EDITOR")]
        public void RemoveValidateAction(Action action)
        {
        }


        private void Awake()
        {
        }

        private void OnDestroy()
        {
        }

        [ContextMenu("Add To Setting")]
        private void AddToSetting()
        {
            // Adds this asset to the shared setting instance.
            LocalizationSetting.Instance.AddConfig(this);
        }
    }
}
