/*
 * Plays a click clip on the object's Animation when it is clicked, unless a Button is present and
 * not interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonClickAnimation : MonoBehaviour, IPointerClickHandler
{
    private Button m_Button;
    private Animation m_Animation;

    public string ClipName = "UIBtn_Click_ScaleBounce";

    void Start()
    {
        m_Button = GetComponent<Button>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (m_Button != null && m_Button.interactable == false)
        {
            return;
        }

        if (m_Animation == null)
        {
            // Fetched on the first accepted click, so an Animation added after Start is still
            // found.
            m_Animation = gameObject.GetComponent<Animation>();
        }

        m_Animation.Play(ClipName);
    }

    void Reset()
    {

    }
}
