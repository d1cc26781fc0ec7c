using UnityEngine;

//Dette script har hånden følge musens placering. Dette forbedres ikke remarkant på spillet, men giver dog en lille cool effekt. 

public class HandMovement : MonoBehaviour
{
    public Transform center;
    public Transform hand;
    
    void Update()
    {
        //Hånden har hele tiden en float-variabel med sig, som skifter i position alt efter hvor musen rammer.
        Vector3 mouse = Input.mousePosition;

        //Her sættes de 2 transoformers mouse(bevægelse) og center( player) så de matcher.
        Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(mouse);
        // Matching z makes the direction vector lie in the plane of the center.
        mouseWorldPos.z = center.transform.position.z;

        //Retningen castes til en Vector2, så hånden kun drejes i 2d-planet.
        Vector3 direction = (Vector2)(mouseWorldPos - center.transform.position);
        // Negating points the hand's up axis away from the mouse, so the sprite is drawn facing
        // toward it.
        hand.up = -direction;

    }
}
