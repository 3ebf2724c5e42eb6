/*
 * Syncs this AudioSource's volume to the stored sound-effect value on enable and whenever that
 * value changes.
 */
using UnityEngine;

public class AudioSFX : MonoBehaviour {

	AudioSource audioSource;

	float currentVolume;

	void Start () {
		audioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if (!StoreSFXValue.IsEquals(currentVolume)) {
			audioSource.volume = currentVolume = StoreSFXValue.GetValue();
		}
	}
	void OnEnable () {
		// OnEnable runs before Start, so the AudioSource is fetched here before its volume is set.
		audioSource = GetComponent<AudioSource>();
		audioSource.volume = currentVolume = StoreSFXValue.GetValue();
	}
}
