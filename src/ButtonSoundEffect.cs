/*
 * Adds a click sound to the Button on the same GameObject; Start throws if no Button is attached.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ButtonSoundEffect : MonoBehaviour
{
    public ButtonSoundEffect.ButtonType type;

    private void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            // Stays silent when Voice.GetVoice() is false, and only the Nomal type plays
            // "Common:button".
            if (!Voice.GetVoice())
                return;

            if (this.type == ButtonSoundEffect.ButtonType.Nomal)
            {
                Common.PlaySoundEffect("Common:button");
            }
        });
    }

    public enum ButtonType
    {
        Nomal,
    }
}
