using UnityEngine;

/// <summary>
/// Holds references to keep the sprite in step with the hopper; the animator drives the rest.
/// </summary>
public class SpriteSoftfix : MonoBehaviour
{
    //Sørger for at figuren flytter sig i samme trin som Hopper, når man drager dem og flytter de rundt. Resten styres af animatoren. 
    //Softfix skyldes, at animatoren ikke har noget imellem idle og walk- animationen, og fordi at man godt vil nå at skulle transitionere fra den ene til en hver anden animation.
    public GameObject Hopper;
    public SpriteRenderer SpriteBoi;
    public Transform Sprite;
}
