/*
 * Holds a Text reference and a key string. Its only behaviour is Reset, which fills the Text from
 * the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Localization
{
    public class LocalizationStore : MonoBehaviour
    {
        [SerializeField] private Text m_Text;
        public string m_key;

        private void Awake()
        {
        }

        private void Reset()
        {
            m_Text = gameObject.GetComponent<Text>();
        }
    }
}
