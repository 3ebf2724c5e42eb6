using UnityEngine;

public class Undestructable : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	    // Keeps this object and its children alive across scene loads.
	    DontDestroyOnLoad(gameObject);
	}
}
