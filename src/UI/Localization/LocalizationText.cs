/*
 * Writes a localization config's string into a Text when it awakes, in edit mode too, or on demand
 * from a context menu.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Localization
{
    [ExecuteInEditMode]
    public class LocalizationText : MonoBehaviour
    {
        public Text m_Text;
        public LocalizatoinConfig m_Localization;

        private void Awake()
        {
            RefreshText();
        }

        private void RefreshText()
        {
            // Both references are checked. The assignment relies on the config converting to
            // string.
            if (m_Localization != null && m_Text != null)
                m_Text.text = m_Localization;
        }

        private void Reset()
        {
        }

        [ContextMenu("Set Config To Text")]
        private void SetConfigToText()
        {
            if (m_Localization != null)
            {
                m_Text.text = m_Localization;
            }
        }
    }
}
