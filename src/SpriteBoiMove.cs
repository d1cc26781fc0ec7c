using UnityEngine;


public class SpriteBoiMove : MonoBehaviour
{
    //Variable til at referance Rigidbody2d på object. 
    public Rigidbody2D SpriteBoiRB;

    //Variable til at refererece figurens animator.
    public Animator animator;

    //Denne funkktion slår holdProp animationen fra. 
    public void OnLanding()
    {
        animator.SetBool("holdProp", false);
    }

}
