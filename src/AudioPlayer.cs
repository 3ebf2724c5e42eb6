/*
 * Plays this object's AudioSource every waitTimer seconds, without end; with the default 45, plays
 * start at 45 s, then 90 s.
 */
using UnityEngine;
using System.Collections;

public class AudioPlayer : MonoBehaviour {

	public float waitTimer = 45;

	AudioSource audioSource;

	void Start () {
		audioSource = GetComponent<AudioSource>();
		StartCoroutine (Loop ());
	}
	
	IEnumerator Loop () {
		while (true ) {

			yield return new WaitForSeconds(waitTimer);
			audioSource.Play ();

		}
	}
}
