/*
 * Stores itself in the static instance and has BoardManager lay the board on Awake.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    //Brædtet lægges, når spillet starter.
    void Awake()
    {
        instance = this;
        GetComponent<BoardManager>().SetupScene();
    }
}
