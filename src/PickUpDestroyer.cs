using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Handles collisions with killables, pickups and anything else; count is never changed here.
/// </summary>
public class PickUpDestroyer : MonoBehaviour
{
    public int count;

    //Gameobjectet hentes, som er selve spriteboi.
    public GameObject SpriteBoi;

    //Denne hentes, som hentes objectets animator.
    public Animator spawner;

    //Lyd skaberen hentes, som spillere, hvis objectet af den givne key destroyes.
    public AudioSource pickUpSound;
    public AudioSource monsterDeath;

    //Scriptet fra Lava.cs
    public Lava Lava;

    //Der hentes en particlesystem- variabel som referancerer et particlesystem- object.
    public ParticleSystem ash;
    public ParticleSystem pickUpPS;
  
    public ParticleSystem goalPS; //Referancen hentede objekt er "målbannen".

    //Dette er et objekt, der aktiveres når man skal interagere med en givne obkejt tag. Hvis taggen er angivet som "Killable" eller "Pickup", så deaktiveres objektet. Hvis det er et "Killable" object, som fjenden,
    // afspilles lydfilen "monsterDeath". En particlesystem- variabel "PickUpPS" flyder ud fra positionen i middelpunktet af det objekt, som SpriteBoi har ramt.

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Any object tagged Killable is disabled on contact from any side, unlike the stomp check
        // in FjendeController.
        if (collision.gameObject.CompareTag("Killable"))
        {
            //Deakiveres objektet, og der sker visuelle- og lyd- effekter. 
            collision.gameObject.SetActive(false);            
            monsterDeath.Play();

            //Partikel-sytemet "pickup" startes ved objektets position.
            pickUpPS.transform.position = collision.gameObject.transform.position;
            pickUpPS.Play();
        }

        //Hvis spriteboi rammer en btn med tag "Pickup", så sker flg. Boxen deakiveres, de visuelle- og lyd- effekter skabes, og pickup flyder ud fra midten ad boxen, for at skabe liv på spillebrættet.
        else if(collision.gameObject.CompareTag("Pickup"))
        {
            collision.gameObject.SetActive(false);
            pickUpSound.Play();

            pickUpPS.transform.position = collision.gameObject.transform.position;
            pickUpPS.Play();

            //Denne funktion er essentiel. Den restaurerer lavaen, og asken ryddes. 
            //Samtidig trigges der en animation i animatoren.
            Lava.hazard = true;
            ash.Clear();
            SpriteBoi.GetComponent<Animator>().SetBool("holdProp", true);
            spawner.SetBool("cloud", false);
        }

        //Ellers deaktiveres scriptet, mål-effekten startes og animationstriggers deaktiveres/aktiveres.
        else
        {
            // Disabling this component stops all further pickup and goal handling on this object.
            SpriteBoi.GetComponent<PickUpDestroyer>().enabled = false;
            goalPS.Play();
            spawner.SetBool("cloud", false);
            SpriteBoi.GetComponent<Animator>().SetBool("holdProp", true);
            SpriteBoi.GetComponent<Animator>().Play("SBVictory");
        }
    }
}
