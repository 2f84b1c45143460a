/*
 * A hostage whose death hides Root_Help: Start adds PlayDeadSound to OnDeadSound, which
 * EnableRagdoll invokes.
 */
using UnityEngine;

public class HostageUnit : CharacterUnit
{
    public GameObject Root_Help;

    private void Start()
    {
        OnDeadSound += PlayDeadSound;
    }

    private void PlayDeadSound()
    {
      
        if (Root_Help != null)
        {
            Root_Help.SetActive(false);
        }
    }

    private void _PlayDeadSound()
    {
        int randomNum = Random.Range(1, 4);
        Common.PlaySoundEffect("Common:enemy" + randomNum);
    }

}
