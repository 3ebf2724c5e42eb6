using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource  click;
	// Use this for initialization
	void Start ( ) 
	{

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Called from UI buttons to play the click sound.
	/// </summary>
	public void PlayClick()
	{
			click.Play ();
	}
}
