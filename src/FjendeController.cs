/*
 * Handles the player touching a killable enemy. A contact from above kills the enemy. Otherwise
 * the player is deactivated, a game-over sound plays and "Level 1" reloads two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FjendeController : MonoBehaviour
{
  public AudioSource monsterDeath;
  public AudioSource gameOver;
  public Animator eneAni;
  public bool isKillable;
  public ParticleSystem splatter;

    //Kolliderer spriteboi med fjenden, dør fjenden hvis den rammes ovenfra. Ellers dør spilleren, og en coroutine genstarter leveldet. 
    void OnCollisionEnter2D(Collision2D collision)
    {  
        if(collision.gameObject.CompareTag("Player") && isKillable)
        {
            foreach (ContactPoint2D contact in collision.contacts){
                // A normal with y above 0.9 points almost straight up and counts as a hit from
                // above. One such contact is enough, and the return skips the player-death branch.
                if (contact.normal.y > 0.9f) {
                    this.gameObject.GetComponent<Animator>().Play("EkseDeath");
                    splatter.Play();
                    monsterDeath.Play();
                    Destroy(gameObject, 0.2f);
                    return;
                }
            }
                Debug.Log("Player is dead");
                collision.gameObject.SetActive(false);
                StartCoroutine(GameOverRoutine());
        }
    }

    IEnumerator GameOverRoutine()
    {
        gameOver.Play();
        yield return new WaitForSeconds(2);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Level 1");
    }
}
