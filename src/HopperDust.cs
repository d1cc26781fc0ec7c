/*
 * Holds a dust particle system reference assigned in the inspector.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class HopperDust : MonoBehaviour
{
    public ParticleSystem dust;
}
