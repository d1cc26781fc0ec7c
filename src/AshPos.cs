using UnityEngine;

/// <summary>
/// Holds references for keeping the ash effect with the hopper; no behaviour is here.
/// </summary>
public class AshPos : MonoBehaviour
{
    //sørger for at Ashen flyder med hopperen.
    public GameObject Hopper;
    public Transform AshPS;
}
