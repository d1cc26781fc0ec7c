using UnityEngine;

/// <summary>
/// Holds references for the goal particle effect; no behaviour is here.
/// </summary>
public class GoalPS : MonoBehaviour
{
    //Variablerne anvendes til at sætte partikel-effekten på "målbannen", som burde flyde ud af den. 
    public GameObject goal;
    public Transform goalPS;
}
