using UnityEngine;

/// <summary>
/// Holds references to keep the splat effect with the hopper; no behaviour is here.
/// </summary>
public class SplatPos : MonoBehaviour
{
    //Sørger for at Splattsen flyder med hopperen.
    public GameObject Hopper;
    public Transform SplatPS;
}
