using UnityEngine;

/// <summary>
/// Holds references to keep the wizard box effect with the hopper; no behaviour is here.
/// </summary>
public class MagicPos : MonoBehaviour
{
    //Sørger for at Troldmandsboxen flyder med hopperen.
    public GameObject Troldmandsbox;
    public Transform MagicPS;
}
