using UnityEngine.SceneManagement;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static field is never assigned in this class, so it stays null unless set elsewhere.
    /// </summary>
    public static GameManager instance;
}
