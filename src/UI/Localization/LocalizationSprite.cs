/*
 * Sets an Image's sprite at start from the language in the game's settings, and can resize the
 * Image to that sprite's native size. Every Chinese variant gets the Chinese sprite, and every
 * other language gets the English one. Reset fills the Image from the same GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Localization
{
    /// <summary>
    ///Image Sprite Localization
    /// </summary>
    public class LocalizationSprite : MonoBehaviour
    {
        [SerializeField] private Image m_Image;
        [SerializeField] private bool m_IsSetNativeSize;
        [SerializeField] private Sprite m_EnglishSprite;
        [SerializeField] private Sprite m_ChineseSprite;

        private void Start()
        {
            m_Image.sprite = GetLocalizationSprite();
            if (m_IsSetNativeSize)
            {
                // Runs after the swap, so the size matches the sprite that was chosen.
                m_Image.SetNativeSize();
            }
        }

        private Sprite GetLocalizationSprite()
        {
            var systemLanguage = TORVILOR.SettingReader.ScriptableObject.Language;
            switch (systemLanguage)
            {
                case SystemLanguage.ChineseTraditional:
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                    return m_ChineseSprite;
                default:
                    return m_EnglishSprite;
            }
        }

        private void Reset()
        {
            m_Image = GetComponent<Image>();
        }

        [Serializable]
        private class LocalSprite
        {
            public Sprite sprite;
            /// <summary>
            /// Pairs a sprite with a language, which defaults to Chinese.
            /// </summary>
            public SystemLanguage systemLanguage = SystemLanguage.Chinese;
        }
    }
}
