/*
 * Syncs this AudioSource's volume to the stored music value on enable and whenever that value
 * changes.
 */
using UnityEngine;

public class AudioMusic : MonoBehaviour {
	AudioSource audioSource;

	float currentVolume;

	void Awake () {
		audioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		// currentVolume holds the last value copied.
		if (!StoreMusicValue.IsEquals(currentVolume)) {
			audioSource.volume = currentVolume = StoreMusicValue.GetValue();
		}
	}

	void OnEnable () {
		audioSource.volume = currentVolume = StoreMusicValue.GetValue();
	}

}
