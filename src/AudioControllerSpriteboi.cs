using UnityEngine;

/// <summary>
/// Public methods on this component are meant to be hooked up as animation events; each one plays
/// an already-assigned AudioSource.
/// </summary>
public class AudioControllerSpriteboi : MonoBehaviour
{
    public AudioSource step;
    public AudioSource jumpUp;

    //Denne funktion skaber findstep lyden, når figuren går.
    public void FootStep()
    {
        // Play restarts the clip, so rapid footstep events cut the previous step off instead of
        // layering.
        step.Play();
    }

    //Denne funktion skaber Jumpstart, som er figurens jump lyd.
    public void JumpStart()
    {
        jumpUp.Play();
    }
    

}
