using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds settings for the magic hand shot launched from the UI button.
/// </summary>
public class magicMissileBtn : MonoBehaviour
{
    public float missileRange; //Denne variable sætter bevægelseslængden for objektet i z-axen.
    public float missileSpeed; //Denne variable sætter hastigheden på objektet i z-axen.
    public Transform missileOrigen;
    public Transform holder;
    public Animator magicHand;
    public Camera cam; // Her spawner hånden i, i forhold til mouse.
    public float missileCooldown; //Hvor lang tid, man går og venter med at skyde igen.
    public float missileDuration; // Hvor lang tid animationen varer.


    //Dette script er til UI-snurre knappen. Denne trigger magic hånden til at formere sig op til ild bålen, og dernæst shoote ud. 
    

    IEnumerator MissileMovementRoutine()
    {
        //Hånden placeres i forhold til muse-placeringen.
        Vector3 missileDirection = (cam.ScreenToWorldPoint(Input.mousePosition) - missileOrigen.position);
        // Zero z keeps the hand on the 2D plane despite the camera's depth.
        missileDirection.z = 0;
        transform.position = missileOrigen.position;

        //Her skabes en timeSpent-variabel, og imens der er en tid mindre eller lig med missileRange, vil hånden blive placeret ud fra muse-placeringen.
        //Hånden vil derfor ikke lige skyde ud, men vil først forstærke.
        float timeSpent = 0;
        // If missileSpeed is zero or negative, timeSpent never grows and the loop never ends.
        while (timeSpent <= missileRange)
        {
            // The direction is not normalised, so the hand moves faster the farther the mouse is
            // from the origin.
            transform.position += missileDirection * missileSpeed * 10 * Time.deltaTime;
            timeSpent += missileSpeed * 10 * Time.deltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// Waits the cooldown, then starts the missile routine.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(missileCooldown);
        StartCoroutine(MissileMovementRoutine());
    }
}
