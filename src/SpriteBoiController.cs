using UnityEngine;
using UnityEngine.Events;

public class SpriteBoiController : MonoBehaviour {
  [Header("Events")]
  [Space]

  public UnityEvent OnLandEvent;
  public AudioSource step;
  public AudioSource jumpUp;
  public bool m_Grounded;
  
  /// <summary>
  /// Empty, so calling Move neither moves the character nor changes m_Grounded.
  /// </summary>
  public void Move(float move, bool jump)
  {
  }
    //Denne funktion skaber en jump- lyd, som inkluderer et footstep.
    public void FootStep()
    {
        // Both sources play together, so a footstep event also produces the jump sound.
        step.Play();
        jumpUp.Play();
    }

    //Denne funktion skaber en jump-start lyd, som spilles ved jumpet.  
    public void JumpStart()
    {
        jumpUp.Play();
    }
}
