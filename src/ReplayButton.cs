using UnityEngine;
using UnityEngine.SceneManagement;

public class ReplayButton : MonoBehaviour 
{

public void OnReplayBtnPressed()
	{
        //Her reloads en ny scene, som genstarter leveldet.
        SceneManager.LoadScene("Level 1");
    }	
	
}
