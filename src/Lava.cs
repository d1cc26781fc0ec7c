using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lava : MonoBehaviour
{
    public AudioSource GameOver;
    public Renderer lavahot;
    public Renderer lavaCold;
    public bool hazard;

     //This funktion checks whether the spriteboi is in contact with the lava. 
    void OnTriggerEnter2D(Collider2D other)
    {
        // Lava only kills while hazard is true; pickups set it back to true.
        if (hazard)
        {
            if (other.CompareTag("Player"))
            {
                //If the sprite hits the lava, it should be "flame-baked", along with the gameover music, as well as a Debug.Log().
                Debug.Log("Player is stupid");

                // Deactivating the player stops further triggers from it during the delay.
                other.gameObject.SetActive(false);

                StartCoroutine(GameOverRoutine());
            }
        }
    }

    IEnumerator GameOverRoutine()
    {
        GameOver.Play();

        //Animationen bagefter renderes.
        lavahot.enabled = true;
        lavaCold.enabled = false;

        yield return new WaitForSeconds(2);

        UnityEngine.SceneManagement.SceneManager.LoadScene("Level 1");
    }
}
