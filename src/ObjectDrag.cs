using UnityEngine;

/// <summary>
/// Holds collider, sparkle and sound references for dragging; no drag logic is here.
/// </summary>
public class ObjectDrag : MonoBehaviour
{
    //De fleste scripts er en kollektion af referancer til inspektoren. Her hentes en collider samt en particlesystem.
    public BoxCollider2D collider;
    public ParticleSystem sparkle;
    public AudioSource place;
    public AudioSource drag;
}
