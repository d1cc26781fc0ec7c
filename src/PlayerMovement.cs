using UnityEngine;

/// <summary>
/// Adding this component to an object also adds Controller2D if it is missing.
/// </summary>
[RequireComponent(typeof(Controller2D))]        //Here we require the script to be used only together with controller2D - that way we know the components will be in the correct order.
public class PlayerMovement : MonoBehaviour
{
    //Variable to reference the jumpsound.
    public AudioSource jumpUp;

    //Variable to reference what the avatar uses as particle-system. 
    public ParticleSystem dust;

    //This blend tree in the abstract was used to get seemingly smooth transitions between the different animations, such as going from walking to idle, as there has to be specified the amount of time between the possible transitions.
    public Animator SpriteBoiAnimator;

    //The other variables are references to inspector-values, which we tweak in order to get the intended "feel" of the jumps.
    public float maxJumpHeight, minJumpHeight, timeToJumpApex;
    public float accelerationTimeAirborne, accelerationTimeGrounded;

    //This function is used to create at dust effect.
    public void CreateDust()
    {
        // Play resumes or restarts the assigned system; dust must be set in the inspector or this
        // throws.
        dust.Play();
    }
}
