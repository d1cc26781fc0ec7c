using UnityEngine;

/// <summary>
/// Spawns a box effect while the left mouse button is held over this object's collider.
/// </summary>
public class BGspawn : MonoBehaviour
{
    public GameObject myPrefab;
    public PickUpDestroyer Counter;

    //Music 
    public AudioSource spawnBox;

    //Animator til boksene
    public Animator spawner;

    //Ved opstart hentes animatoren, og objektet destrueres efter 10 sekunder.
    public void Start()
    {
        spawner = gameObject.GetComponent<Animator>();
        Destroy(gameObject, 10);
    }

    //Denne funktion skaber effekten når muse-knappen er trykket ned hen over objektet. 
    public void OnMouseOver()
    {
        //Her hentes triggeren til spawner i animatoren, som starter selve animationen( figuren spawner frem). Samtidig spilles den tilhørende lyd.
        if (Input.GetMouseButton(0))
            {   
            // Fires every frame the button stays down over the object, so the trigger and sound
            // repeat while held.
            spawner.SetTrigger("Spawn");
            spawnBox.Play();
            }
       
    }
}
