/*
 * Crossfades two music sources. While extreamSituation is set, regular music eases toward 0,
 * action music eases toward the stored music volume, and the end timer keeps moving waitTimer
 * seconds ahead. Only after that delay lapses does regular music return toward 0.8 and action
 * music fade out.
 */
using UnityEngine;

/// <summary>
/// Ambient music.
/// </summary>

public class AmbientMusic : MonoBehaviour
{

	public AudioSource regularMusic; 
	public AudioSource actionMusic; 
	public float musicFadeSpeed;


	private float volume;
	public bool extreamSituation;
	 private float timer;
		public float waitTimer = 5;

	void Start ()
	{
		volume = StoreMusicValue.GetValue ();
	}

	void Update ()
	{
		MusicFading ();
	}

	void MusicFading ()
	{
		if (extreamSituation) {
						timer = Time.time + waitTimer;

						regularMusic.volume = Mathf.Lerp (regularMusic.volume, 0, musicFadeSpeed * Time.deltaTime);
						actionMusic.volume = Mathf.Lerp (actionMusic.volume, volume, musicFadeSpeed * Time.deltaTime);
		} else if (timer < Time.time) {
						regularMusic.volume = Mathf.Lerp (regularMusic.volume, 0.8f,  musicFadeSpeed * Time.deltaTime);
						actionMusic.volume = Mathf.Lerp (actionMusic.volume, 0, musicFadeSpeed * Time.deltaTime);
		} 
	}
}
