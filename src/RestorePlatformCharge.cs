using UnityEngine;

/// <summary>
/// Empty behaviour; attaching it has no effect.
/// </summary>
public class RestorePlatformCharge : MonoBehaviour {

	// Use this for initialization
	public void Start ()
    {
		
	}
}
