/*
 * Marks a level entry as current by showing or hiding its pass image; that image's active flag is
 * the only stored state.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayLevel : MonoBehaviour {

    public Image Im_Pass;

    public bool IsCurrent {
        get {
            return Im_Pass.gameObject.activeSelf;
        }
        set {
            Im_Pass.gameObject.SetActive(value);
        }
    }

}
